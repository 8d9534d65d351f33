-- Admission orders (PostOrder) for centre "006" products: the ERP campus that decides which learning platform
-- gets the learner (SalesForceDR.GetERPCampus: PS_AES_SFDC_BU_VW.Campus by its first three characters).
create table if not exists public.ps_aes_sfdc_bu_vw (business_unit varchar(10), campus varchar(20), aes_sfdc_bus_unit varchar(30));
insert into public.ps_aes_sfdc_bu_vw (business_unit, campus, aes_sfdc_bus_unit)
select '006', '006DG', 'ICON' where not exists (select 1 from public.ps_aes_sfdc_bu_vw where campus like '006%');
