-- What a POS bill (part 093 IXLEDEX.POS.Invoice) sells and takes: two items of the store with
-- their prices and local VAT, and the store's cash in its base currency. The stock they are sold
-- from is at the end of seed.sql (it needs the terminal's stock point).
INSERT INTO VAT (Id, VATCode, VATName, Description, EffectiveDate, Rate, RangeAppl, Basis)
VALUES ('VAT5', 'VAT5', 'VAT 5%', 'VAT 5% on the selling price', date '2026-01-01', 5, 0, 'R');

INSERT INTO Item (Id, Barcode, ItemName, ShortName, MRP, RSP, VatCode, VatDesc, IsPriceIncludesTax, UOM,
                  NegativeStockAlert, IsInventoryItem, LastModifiedOn) VALUES
    ('POSITEM01', '8901000000017', 'Cotton Shirt', 'Shirt', 500, 450, 'VAT5', 'VAT 5%', 1, 'PCS', 'Ignore', 1, localtimestamp(0)),
    ('POSITEM02', '8901000000024', 'Denim Jeans', 'Jeans', 1200, 1000, 'VAT5', 'VAT 5%', 1, 'PCS', 'Ignore', 1, localtimestamp(0));

INSERT INTO ItemPrice (Id, ItemId, EffectiveDate, MRP, RSP, Applicable, LastModifiedOn) VALUES
    ('POSITEM01-1', 'POSITEM01', timestamp '2026-01-01', 500, 450, 1, localtimestamp(0)),
    ('POSITEM02-1', 'POSITEM02', timestamp '2026-01-01', 1200, 1000, 1, localtimestamp(0));

INSERT INTO Currency (CurrencyName, ShortCode, Symbol, IsBase) VALUES ('Rupee', 'INR', 'Rs', true);
INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId, DisplayOrder, IsSettlementApplicable)
    SELECT 'Cash', 'CSH', 'CSH', Id, 1, true FROM Currency WHERE ShortCode = 'INR';

-- A wallet the till takes (Paytm, short code 00210): its configuration, encrypted as the head
-- office sends it (IXLEDEX.Common.SecurityProvider.Encrypt of the MOPCONFIGS list), gives the
-- wallet's merchant and its addresses, which point at this machine (port 9, where nothing
-- answers), so a wallet payment ends in the program's own failure message.
-- <MOPCONFIGS><CONFIG KEY="MID" VALUE="TORDARIX-STORE"/><CONFIG KEY="MERCHANT_GUID" VALUE="TORDARIX-STORE"/><CONFIG KEY="MERCHANT_KEY" VALUE="TORDARIX-KEY"/><CONFIG KEY="WITHDRAWURL" VALUE="http://127.0.0.1:9/paytm/withdraw"/><CONFIG KEY="CHECKSTATUSURL" VALUE="http://127.0.0.1:9/paytm/checkstatus"/><CONFIG KEY="REFUNDURL" VALUE="http://127.0.0.1:9/paytm/refund"/></MOPCONFIGS>
INSERT INTO MOP (MOPName, ShortCode, Type, CurrencyId, DisplayOrder, WalletMOPConfig)
    SELECT 'Paytm', '00210', 'WLT', Id, 5, 'KP/P6dlkwYwND1sbwzduIcDTUZBu6BJRlGcYjWoBCaKWrINw5cJEG99t4W/bXm5kaKZVkpLFGN1cL9QlROxvnJ1rMgrTFC4n2ixG/PA0z48mKjBQpw582hS/hLGYqsjeVAnuCk5hrcz8q0SX0NTkR6NzYripNKlt2VhaRzY/WlSnlohYZgMcgU9VqSnwpt3YPnxn4KiyP0/VojNJzbyxaTTkFtQC4ym7n31gX4G2W37ztNIy4valAM4OnqNgHQlySxRkmeclqjwIief8TCjKuPQ0P4YNdS/EuAAx9pMwpNS3kzqeQBrcDJ3yiUaxuGy5avh1pCDyywNkwRE9c/wZjPJAjyhiRwoj7A/dnnVtO8wiolYeVi1eF5mRRFo/b2+4Tx6pYZzcNbMnbAh3DKvaDh2tTzkqGeBLIgX9ac1q0GR4hq7D5vNyyaBdaI719BaZz5Rbir41ikdql6RyAbw1UcIPeyKw1mf6t9CaakxaEa1VtgCKSx8rFBYZ42NFicJQ'
      FROM Currency WHERE ShortCode = 'INR';
