-- The till's item search (part 104's ItemListDevX, F2 Item > Search By Name): 093's
-- POSItemListDataContext reads its Item rows from v_ItemSearch, one row an item that is not
-- extinct. The grid's find filter and the dynamic search match the typed words in SearchString
-- (the item's barcode, name, id and categories); the columns that Item maps as not null get the
-- item master's defaults where the item has none.
CREATE VIEW v_ItemSearch AS
    SELECT i.ItemId, i.Barcode, i.ItemName, i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6,
           i.RSP, i.MultiPriceActionInPOS::char(1) AS MultiPriceActionInPOS,
           concat_ws(' ', i.Barcode, i.ItemName, i.ItemId, i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6)::citext AS SearchString,
           COALESCE(i.AutoQtyPopUp, 0) AS AutoQtyPopUp, COALESCE(i.MRP, 0) AS MRP,
           COALESCE(i.SaleFactor, 1) AS SaleFactor, COALESCE(i.NegativeStockAlert, '')::citext AS NegativeStockAlert,
           COALESCE(i.IsInventoryItem, 1) AS IsInventoryItem,
           i.Desc1, i.Desc2, i.Desc3, i.Desc4, i.Desc5, i.Desc6
      FROM v_Item i
     WHERE COALESCE(i.IsExtinct, 0) = 0;
