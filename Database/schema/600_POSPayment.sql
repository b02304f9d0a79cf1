-- The plainest second mode of payment the head office gives the store: a
-- card taken on the store's own card machine (EDC, no plug-in), its amount typed in; the card
-- number is captured only when the CreditCardDigitsToCapture policy asks for digits.
INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId, DisplayOrder)
    SELECT 'Card', 'EDC', 'EDC', Id, 2 FROM Currency WHERE ShortCode = 'INR';
