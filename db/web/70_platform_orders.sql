-- Admission orders (PostOrder) for centre "006" products: the ERP campus that decides which learning platform
-- gets the learner (SalesForceDR.GetERPCampus: PS_AES_SFDC_BU_VW.Campus by its first three characters; table in db/crm/50_lead.sql).
insert into public.ps_aes_sfdc_bu_vw (business_unit, campus, aes_sfdc_bus_unit)
select '006', '006DG', 'ICON' where not exists (select 1 from public.ps_aes_sfdc_bu_vw where campus like '006%');
