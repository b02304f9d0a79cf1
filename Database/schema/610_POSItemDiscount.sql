-- The plainest discount the head office sends for the store's POS bills, so the
-- invoice screen's item discount list has one: a fixed 10 percent on an item, not changeable at the till.
INSERT INTO Discount (DiscountName, Factor, Basis, IsChangeableAtPOS, ApplicableAt, AppliesTo, IsExtinct)
    VALUES ('Item 10%', 10, 'P', false, 'I', 'POSBILL', false);
