-- Items picked in the item selection window join the label list (BarcodePrintingDataAccess
-- .GetItemDetails, single price mode): "select * from Sfp_Print_ItemBarcode(@SearchedBarcodeVar,
-- @ScannedBarcodeVar)". Both are table-valued parameters, here jsonb arrays of rows:
--   searched: the picked items (Barcode, EntryQty); an item picked without a quantity gets 1 label;
--   scanned:  the list so far (Barcode, PrintQty, MRP, RSP), kept with its quantities and prices.
-- The result is the whole new list, the earlier items first; an item picked again adds its
-- quantity to its line. The item's other columns come from v_Item.
CREATE FUNCTION Sfp_Print_ItemBarcode(searched jsonb, scanned jsonb)
RETURNS TABLE (DIVISION citext, SECTION citext, DEPARTMENT citext, ARTICLE citext, ARTICLECODE citext,
               ITEMCODE citext, BARCODE citext, ITEMSHORTNAME citext, Quantity numeric, PrintQty int,
               SALEFACTOR numeric, UOM citext, VENDOR citext, DOCNO citext, DOCDATE timestamp,
               CAT1 citext, CAT2 citext, CAT3 citext, CAT4 citext, CAT5 citext, CAT6 citext, Item citext,
               ErrorString citext, MultiPriceActionInPOS citext,
               DESC1 citext, DESC2 citext, DESC3 citext, DESC4 citext, DESC5 citext, DESC6 citext,
               NUM1 numeric, NUM2 numeric, NUM3 numeric,
               DIVISIONALIAS citext, SECTIONALIAS citext, DEPARTMENTALIAS citext,
               MRP numeric, RSP numeric, RATE numeric, LASTRECEIVEDATE timestamp, LASTRECEIVEPRICE numeric,
               HSNSACCode citext, Description citext)
LANGUAGE sql STABLE AS $$
    WITH prev AS (
        SELECT (e.v->>0)::citext AS Barcode, COALESCE((e.v->>1)::numeric, 0)::int AS PrintQty,
               (e.v->>2)::numeric AS MRP, (e.v->>3)::numeric AS RSP, e.n
          FROM jsonb_array_elements(COALESCE(scanned, '[]'::jsonb)) WITH ORDINALITY AS e (v, n)
    ), picked AS (
        SELECT (e.v->>0)::citext AS Barcode,
               sum(COALESCE(NULLIF(e.v->>1, '')::numeric, 1))::int AS PrintQty, min(e.n) AS n
          FROM jsonb_array_elements(COALESCE(searched, '[]'::jsonb)) WITH ORDINALITY AS e (v, n)
         GROUP BY (e.v->>0)::citext
    ), list AS (
        SELECT COALESCE(p.Barcode, s.Barcode) AS Barcode,
               COALESCE(p.PrintQty, 0) + COALESCE(s.PrintQty, 0) AS PrintQty,
               p.Barcode IS NOT NULL AS Listed, p.MRP, p.RSP,
               CASE WHEN p.Barcode IS NOT NULL THEN p.n ELSE 1000000000 + s.n END AS n
          FROM prev p FULL JOIN picked s ON s.Barcode = p.Barcode
    )
    SELECT i.Division, i.Section, i.Department, i.Article, i.ArticleId, i.ItemId, i.Barcode, i.ShortName,
           l.PrintQty::numeric, l.PrintQty, i.SaleFactor, i.UOM, ' '::citext, NULL::citext,
           CAST(localtimestamp AS date)::timestamp,
           i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6,
           (COALESCE(i.Cat1, '') || COALESCE(i.Cat2, '') || COALESCE(i.Cat3, '') || COALESCE(i.Cat4, '')
               || COALESCE(i.Cat5, '') || COALESCE(i.Cat6, ''))::citext,
           ''::citext, i.MultiPriceActionInPOS,
           i.Desc1, i.Desc2, i.Desc3, i.Desc4, i.Desc5, i.Desc6, i.Num1, i.Num2, i.Num3,
           i.DivisionAlias, i.SectionAlias, i.DepartmentAlias,
           CASE WHEN l.Listed THEN l.MRP ELSE i.MRP END, CASE WHEN l.Listed THEN l.RSP ELSE i.RSP END,
           CASE WHEN l.Listed THEN l.RSP ELSE i.RSP END,
           i.LastReceive, i.LRP, i.HSNSACCode, i.HSNDescription
      FROM list l JOIN v_Item i ON i.Barcode = l.Barcode
     ORDER BY l.n;
$$;
