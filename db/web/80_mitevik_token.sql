-- The program's own Mitevik token (App.config AccessToken_Mitevik): UpdateBatchMitevik hands it to LtBL's
-- BatchUpdation/BatchCreation (Authorization.getAccessTokenVendor), which check it in ixridor.tbl_accesstoken.
insert into ixridor.tbl_accesstoken (accesstoken, vendor)
select 'dev-AccessToken_Mitevik', 'Mitevik' where not exists (select 1 from ixridor.tbl_accesstoken where accesstoken = 'dev-AccessToken_Mitevik');
