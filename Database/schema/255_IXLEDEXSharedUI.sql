-- Policies read by the shared UI and business parts (052, 096) and the item service client.
-- ItemService: the address of the head office's item service (online stock of an item at the
-- other stores); it points at this machine, where no such service answers, so a fetch fails
-- into the online stock view's own error message. An empty value hides the online stock tab.
-- CreditNoteExpiryDays(Others): days a credit note may be redeemed on a POS (other) bill; 0: no
-- expiry.
INSERT INTO MDMasterPolicy (PolicySettingCode, SYS_PolicySettingCode, PolicySettingName, PolicyGroup, PolicyType,
                            DataType, Value) VALUES
    ('ItemService', 'ItemService', 'Item service address', 'System', 'S', 'S',
     'http://localhost/ItemService/ItemService.svc'),
    ('CreditNoteExpiryDays', 'CreditNoteExpiryDays', 'Credit note expiry (days), POS bills', 'System', 'S', 'N', '0'),
    ('CreditNoteExpiryDaysOthers', 'CreditNoteExpiryDaysOthers', 'Credit note expiry (days), other bills', 'System', 'S',
     'N', '0');
