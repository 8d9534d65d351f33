/*
 * Sends opportunity, quote and scholarship data to a SOAP component interface through three
 * methods, each calling its own operation (_C to create, _UP to update, _UD to update the
 * opportunity only). It also forwards a JSON user payload to a Salesforce Apex REST endpoint. Each
 * SOAP method reduces its input lists to one opportunity row (the two full variants add one quote
 * line), fills the generated request shape, serializes it to JSON for logging, calls the service,
 * and records the outcome through _dR.Insert_ANTHE_Log. The REST method reads a stored access
 * token, logs in when it is missing, and retries once on an "Unauthorised" result.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.SalesForce;
using IxriDor.PeopleSoftwithSDFC;
using IxriDor.Util;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web.Services.Protocols;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// To push salesforce oppr & quotes data to peoplesoft
        /// </summary>
        public string PeopleSoftWithSDFC(string Createdby, string USID, string PSID, string AccountId, string Opportunity, string BusinessUnit, string CrseId, string Term, string FormalDescription, string OpportunityType,
            string QUOTEID, string QuoteLineItem, string SDID, string scholarship, List<LMSOpprtunity> OpportunityList, List<LMSQuote> QuoteList, List<QuoteLine> QuotelineList, List<ViewModel.Scholarship> ScholarshipList, string ClassCourse)
        {
            // Declared before the try so the catch can log whatever JSON was produced; if the
            // failure happens before serialization, the log receives an empty string.
            string JsonRequest = "";

            try
            {
                /// QUOTEID not null & empty
                if (QUOTEID == null || QUOTEID == "")
                {
                    // A missing quote number is replaced by "N" plus the opportunity id, e.g.
                    // Opportunity "0061A" gives "N0061A"; only null and "" trigger this, so a
                    // whitespace-only QUOTEID is sent as is.
                    QUOTEID = "N" + Opportunity;
                }

                /// variable declaration
                string Statuses1 = "";
                string Remarks1 = "";
                /// oppr data binding 
                if (QuoteList != null && QuoteList.Count > 0)
                {
                    // Each pass overwrites Statuses1, so with several quotes only the last one's
                    // EVTELIO_Stage reaches DESCR20 on the row; with a null or empty list it stays
                    // "".
                    foreach (var item in QuoteList)
                    {
                        Statuses1 = item.EVTELIO_Stage;
                        Remarks1 = "";
                    }

                }

                // The four amounts start at zero, so with no quote lines the request sends 0 for
                // AMOUNT through AMOUNT_3.
                decimal LmsListPrice1 = 0;
                decimal LmsDiscountPrice1 = 0;
                decimal LmsBeforeDiscountedPrice1 = 0;
                decimal LmsAfterDiscountedPrice1 = 0;
                /// quote line data binding 
                if (QuotelineList != null && QuotelineList.Count > 0)
                {
                    // Like the quote loop, each line overwrites the four amounts and only the last
                    // line's prices are sent. Null or empty price strings become "0"; e.g.
                    // ListPrice "1250.50" gives 1250.50m. Convert.ToDecimal parses with the
                    // current culture, and a non-numeric string throws FormatException, which the
                    // catch logs before returning "error".
                    foreach (var item in QuotelineList)
                    {
                        LmsListPrice1 = Convert.ToDecimal(item.ListPrice == null ? "0" : item.ListPrice == "" ? "0" : item.ListPrice);
                        LmsDiscountPrice1 = Convert.ToDecimal(item.TotalPrice == null ? "0" : item.TotalPrice == "" ? "0" : item.TotalPrice);
                        LmsBeforeDiscountedPrice1 = Convert.ToDecimal(item.EVTELIO_Before_Discounted_Price == null ? "0" : item.EVTELIO_Before_Discounted_Price == "" ? "0" : item.EVTELIO_Before_Discounted_Price);
                        LmsAfterDiscountedPrice1 = Convert.ToDecimal(item.EVTELIO_After_Discounted_Price == null ? "0" : item.EVTELIO_After_Discounted_Price == "" ? "0" : item.EVTELIO_After_Discounted_Price);
                    }

                }

                string effectiveDate = "";
                string CatGoryidCode = "";
                string categoryidCode = "";
                string Category2IdCode = "";
                decimal Percentage = 0;
                if (ScholarshipList != null && ScholarshipList.Count > 0)
                {
                }
                else
                {
                    effectiveDate = DateTime.Now.ToString();
                }

                // The scholarship array has one slot per scholarship, and each slot is filled from
                // its item as in the update path. With none, the line carries an empty array.
                AES_QUOT_LN_SCLComplexTypeShape[] ob1 = new AES_QUOT_LN_SCLComplexTypeShape[ScholarshipList == null ? 0 : ScholarshipList.Count];
                if (ScholarshipList != null && ScholarshipList.Count > 0)
                {
                    // i tracks the next free slot; the array was sized to the list count, so every
                    // slot is filled exactly once.
                    int i = 0;
                    foreach (var item in ScholarshipList)
                    {
                        // Each scholarship contributes its own category codes, percentage and
                        // date, while the quote, account, opportunity and person ids come from the
                        // method parameters and are the same in every slot. The date is turned to
                        // text here and parsed back for DATE1 with Convert.ToDateTime, both in the
                        // current culture.
                        effectiveDate = item.EVTELIO_Effective_Date.ToString();
                        CatGoryidCode = item.EVTELIO_CATEGORY;
                        categoryidCode = item.EVTELIO_CATEGORY_CD;
                        Category2IdCode = item.EVTELIO_Category_CD2;
                        // A null or empty percentage becomes 0; e.g. "25" gives 25m.
                        Percentage = Convert.ToDecimal(item.EVTELIO_Percentage == null ? "0" : item.EVTELIO_Percentage == "" ? "0" : item.EVTELIO_Percentage);

                        ob1[i] = new AES_QUOT_LN_SCLComplexTypeShape();
                        ob1[i].AES_SFD_QOT_LN_NBR = new AES_SFD_QOT_LN_NBRTypeShape() { Value = QuoteLineItem };
                        ob1[i].AES_LMS_ID = new AES_LMS_IDTypeShape() { Value = USID };
                        // The scholarship parameter, not any field of the item, is written to
                        // every slot's AES_QUOT_LN_SCHLR.
                        ob1[i].AES_QUOT_LN_SCHLR = new AES_QUOT_LN_SCHLRTypeShape() { Value = scholarship };
                        ob1[i].AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape() { Value = QUOTEID };
                        ob1[i].AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape() { Value = AccountId };
                        ob1[i].AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape() { Value = Opportunity };
                        ob1[i].CATEGORY = new CATEGORYTypeShape() { Value = CatGoryidCode };
                        ob1[i].CATEGORY_CD = new CATEGORY_CDTypeShape() { Value = categoryidCode };
                        ob1[i].CATEGORY_CD2 = new CATEGORY_CD2TypeShape() { Value = Category2IdCode };
                        ob1[i].DATE1 = new DATE1TypeShape() { Value = Convert.ToDateTime(effectiveDate) };
                        ob1[i].EMPLID = new EMPLIDTypeShape() { Value = PSID };
                        ob1[i].PERCENTAGE = new PERCENTAGETypeShape() { Value = Percentage };
                        i++;
                    }
                }
                // The request nests exactly one opportunity row, which holds exactly one quote
                // line, which carries the scholarship array ob1; Createdby fills both DESCR50 and
                // OPRID on the row, and the top-level STATUS1 is always sent empty.
                Create__CompIntfc__AES_SFDC_EMPLID_CITypeShape obj = new Create__CompIntfc__AES_SFDC_EMPLID_CITypeShape()
                {
                    AES_LMS_ID = new AES_LMS_IDTypeShape { Value = USID },
                    EMPLID = new EMPLIDTypeShape { Value = PSID },
                    AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape { Value = AccountId },
                    STATUS1 = new STATUS1TypeShape { Value = "" },
                    AES_SFDC_OPPR_T = new AES_SFDC_OPPR_TComplexTypeShape[]{
                        new AES_SFDC_OPPR_TComplexTypeShape(){
                            // The row repeats the top-level ids and adds course, term, description
                            // and quote fields; DATETIME_CREATED is stamped with the server's
                            // local time when the request is built, not with a value from the
                            // inputs.
                            AES_LMS_ID = new AES_LMS_IDTypeShape(){ Value = USID},
                        AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape(){ Value = AccountId},
                        AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape(){ Value = Opportunity },
                        BUSINESS_UNIT = new BUSINESS_UNITTypeShape(){ Value = BusinessUnit },
                        CRSE_ID = new CRSE_IDTypeShape(){ Value = CrseId },
                        DATETIME_CREATED = new DATETIME_CREATEDTypeShape(){ Value = DateTime.Now },
                        DESCR = new DESCRTypeShape(){ Value = FormalDescription },
                        DESCR30 = new DESCR30TypeShape(){ Value = OpportunityType },
                        DESCR50 = new DESCR50TypeShape(){ Value = Createdby },
                        EMPLID = new EMPLIDTypeShape(){ Value = PSID },
                        OPRID = new OPRIDTypeShape(){ Value = Createdby},
                        STRM = new STRMTypeShape(){ Value = Term },
                        AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape(){ Value = QUOTEID },
                        DESCR10 = new DESCR10TypeShape(){ Value = ClassCourse },
                        DESCR20 = new DESCR20TypeShape(){ Value = Statuses1 },
                        AES_SFLM_OPR_LN = new AES_SFLM_OPR_LNComplexTypeShape[]{
                            new AES_SFLM_OPR_LNComplexTypeShape(){
                                // The line's AMOUNT fields carry list price, total price,
                                // before-discount and after-discount price in that order; its
                                // DESCR50 is sent empty.
                                AES_SFD_QOT_LN_NBR = new AES_SFD_QOT_LN_NBRTypeShape(){ Value = QuoteLineItem },
                                DESCR50 = new DESCR50TypeShape(){ Value = ""},
                                AMOUNT = new AMOUNTTypeShape(){ Value = LmsListPrice1 },
                                AMOUNT_1 = new AMOUNT_1TypeShape(){ Value =LmsDiscountPrice1},
                                AMOUNT_2 = new AMOUNT_2TypeShape(){ Value = LmsBeforeDiscountedPrice1},
                                AMOUNT_3 = new AMOUNT_3TypeShape(){ Value = LmsAfterDiscountedPrice1},
                                AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape(){ Value = QUOTEID },
                                AES_LMS_ID = new AES_LMS_IDTypeShape(){Value = USID},
                                AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape(){ Value = AccountId},
                                AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape(){ Value = Opportunity },
                                EMPLID = new EMPLIDTypeShape(){ Value = PSID },

                                AES_QUOT_LN_SCL=ob1,

                            }
                        },

                        }
                    },
                };

                // Serializing before the call means the logged JSON reflects the outgoing request
                // even when the service call throws.
                JsonRequest = JsonConvert.SerializeObject(obj);

                CI_AES_SFDC_EMPLID_CI objservice = new CI_AES_SFDC_EMPLID_CI();


                // Success is decided only by this call returning without an exception; a SOAP
                // fault or transport error goes to the catch.
                Create__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape res = objservice.CI_AES_SFDC_EMPLID_CI_C(obj);

                SalesForceDR db = new SalesForceDR();

                // On success the log receives the opportunity id, the request JSON, the literal
                // status "Success", SDID, PSID and the method's own name as the last argument.
                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, "Success", SDID.ToString(), PSID, "PeopleSoftWithSDFC");

            }
            catch (Exception ex)
            {
                // A SOAP fault carries the service's error detail in Detail; its inner XML is
                // logged when present, otherwise the exception message is used, so parse and
                // network errors are logged the same way.
                System.Web.Services.Protocols.SoapException soapEx = ex as System.Web.Services.Protocols.SoapException;
                string fault = soapEx != null && soapEx.Detail != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                SalesForceDR db = new SalesForceDR();
                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, fault, SDID.ToString(), PSID, "PeopleSoftWithSDFC");
                // Any failure reaches the caller only as "error"; the detail is kept in the log
                // entry.
                return "error";

            }


            // The create path returns this literal on success, whereas the two update paths return
            // an empty string, so callers must test each method's own value.
            return "sucess";
        }


        /// <summary>
        /// To Update salesforce oppr & quotes data to peoplesoft
        /// </summary>
        public string PeopleSoftWithSDFCUpdate(string Createdby, string USID, string PSID, string AccountId, string Opportunity, string BusinessUnit, string CrseId, string Term, string FormalDescription, string OpportunityType,
            string QUOTEID, string QuoteLineItem, string SDID, string scholarship, List<LMSOpprtunity> OpportunityList, List<LMSQuote> QuoteList, List<QuoteLine> QuotelineList, List<ViewModel.Scholarship> ScholarshipList, string ClassCourse)
        {
            // Same input handling as the create path, but the request is built from the numbered
            // generated shape types that the CI_AES_SFDC_EMPLID_CI_UP operation takes.
            string JsonRequest = "";

            try
            {
                ///QUOTEID not null & empty
                if (QUOTEID == null || QUOTEID == "")
                {
                    // Same fallback as the create path: only null or "" is replaced by "N" plus
                    // the opportunity id.
                    QUOTEID = "N" + Opportunity;
                }

                ///variable declaration
                string Statuses = "";
                string Remarks = "";
                if (QuoteList != null && QuoteList.Count > 0)
                {
                    // Last quote wins: its EVTELIO_Stage becomes DESCR20 on the row.
                    foreach (var item in QuoteList)
                    {
                        Statuses = item.EVTELIO_Stage;
                        Remarks = "";
                    }

                }

                decimal LmsListPrice = 0;
                decimal LmsDiscountPrice = 0;
                decimal LmsBeforeDiscountedPrice = 0;
                decimal LmsAfterDiscountedPrice = 0;
                if (QuotelineList != null && QuotelineList.Count > 0)
                {
                    // As in the create path, the last quote line supplies all four amounts and
                    // empty prices count as 0; a malformed price throws into the catch below.
                    foreach (var item in QuotelineList)
                    {
                        LmsListPrice = Convert.ToDecimal(item.ListPrice == null ? "0" : item.ListPrice == "" ? "0" : item.ListPrice);
                        LmsDiscountPrice = Convert.ToDecimal(item.TotalPrice == null ? "0" : item.TotalPrice == "" ? "0" : item.TotalPrice);
                        LmsBeforeDiscountedPrice = Convert.ToDecimal(item.EVTELIO_Before_Discounted_Price == null ? "0" : item.EVTELIO_Before_Discounted_Price == "" ? "0" : item.EVTELIO_Before_Discounted_Price);
                        LmsAfterDiscountedPrice = Convert.ToDecimal(item.EVTELIO_After_Discounted_Price == null ? "0" : item.EVTELIO_After_Discounted_Price == "" ? "0" : item.EVTELIO_After_Discounted_Price);
                    }

                }

                string effectiveDate = "";
                string CatGoryidCode = "";
                string categoryidCode = "";
                string Category2IdCode = "";
                decimal Percentage = 0;
                // Sized to the scholarship count, or zero when the list is null, so the quote line
                // always carries an array rather than null.
                AES_QUOT_LN_SCLComplexTypeShape3[] ob1 = new AES_QUOT_LN_SCLComplexTypeShape3[ScholarshipList == null ? 0 : ScholarshipList.Count];
                if (ScholarshipList != null && ScholarshipList.Count > 0)
                {
                    int i = 0;
                    foreach (var item in ScholarshipList)
                    {
                        // Per-item category codes, percentage and date fill each slot; the id
                        // fields repeat the method parameters.
                        effectiveDate = item.EVTELIO_Effective_Date.ToString();
                        CatGoryidCode = item.EVTELIO_CATEGORY;
                        categoryidCode = item.EVTELIO_CATEGORY_CD;
                        Category2IdCode = item.EVTELIO_Category_CD2;
                        Percentage = Convert.ToDecimal(item.EVTELIO_Percentage == null ? "0" : item.EVTELIO_Percentage == "" ? "0" : item.EVTELIO_Percentage);

                        ob1[i] = new AES_QUOT_LN_SCLComplexTypeShape3();
                        ob1[i].AES_SFD_QOT_LN_NBR = new AES_SFD_QOT_LN_NBRTypeShape3() { Value = QuoteLineItem };
                        ob1[i].AES_LMS_ID = new AES_LMS_IDTypeShape7() { Value = USID };
                        ob1[i].AES_QUOT_LN_SCHLR = new AES_QUOT_LN_SCHLRTypeShape3() { Value = scholarship };
                        ob1[i].AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape3() { Value = QUOTEID };
                        ob1[i].AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape7() { Value = AccountId };
                        ob1[i].AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape3() { Value = Opportunity };
                        ob1[i].CATEGORY = new CATEGORYTypeShape3() { Value = CatGoryidCode };
                        ob1[i].CATEGORY_CD = new CATEGORY_CDTypeShape3() { Value = categoryidCode };
                        ob1[i].CATEGORY_CD2 = new CATEGORY_CD2TypeShape3() { Value = Category2IdCode };
                        // The date goes through ToString and back through Convert.ToDateTime; text
                        // that the current culture cannot parse throws FormatException and the
                        // whole update is logged as failed.
                        ob1[i].DATE1 = new DATE1TypeShape3() { Value = Convert.ToDateTime(effectiveDate) };
                        ob1[i].EMPLID = new EMPLIDTypeShape7() { Value = PSID };
                        ob1[i].PERCENTAGE = new PERCENTAGETypeShape3() { Value = Percentage };
                        i++;
                    }

                }
                else
                {
                    effectiveDate = DateTime.Now.ToString();
                }

                // Same nesting as the create request, one row with one quote line and the
                // scholarship array; the initializer lists fields in a different order but fills
                // them from the same values.
                Update__CompIntfc__AES_SFDC_EMPLID_CITypeShape obj = new Update__CompIntfc__AES_SFDC_EMPLID_CITypeShape()
                {
                    AES_LMS_ID = new AES_LMS_IDTypeShape7 { Value = USID },
                    EMPLID = new EMPLIDTypeShape7 { Value = PSID },
                    STATUS1 = new STATUS1TypeShape3 { Value = "" },
                    AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape7 { Value = AccountId },
                    AES_SFDC_OPPR_T = new AES_SFDC_OPPR_TComplexTypeShape3[]{
                        new AES_SFDC_OPPR_TComplexTypeShape3(){
                            AES_LMS_ID = new AES_LMS_IDTypeShape7(){ Value = USID},
                        AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape7(){ Value = AccountId},
                        AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape3(){ Value = Opportunity },
                        BUSINESS_UNIT = new BUSINESS_UNITTypeShape3(){ Value = BusinessUnit },
                        CRSE_ID = new CRSE_IDTypeShape3(){ Value = CrseId },
                        DATETIME_CREATED = new DATETIME_CREATEDTypeShape3(){ Value = DateTime.Now },
                        DESCR = new DESCRTypeShape3(){ Value = FormalDescription },
                        DESCR30 = new DESCR30TypeShape3(){ Value = OpportunityType },
                        DESCR50 = new DESCR50TypeShape3(){ Value = Createdby },
                        EMPLID = new EMPLIDTypeShape7(){ Value = PSID },
                        OPRID = new OPRIDTypeShape3(){ Value = Createdby},
                        STRM = new STRMTypeShape3(){ Value = Term },
                        AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape3(){ Value = QUOTEID },
                        DESCR10 = new DESCR10TypeShape3(){ Value = ClassCourse },
                        DESCR20 = new DESCR20TypeShape3(){ Value = Statuses },
                        AES_SFLM_OPR_LN = new AES_SFLM_OPR_LNComplexTypeShape3[]{
                            new AES_SFLM_OPR_LNComplexTypeShape3(){
                                AES_SFD_QOT_LN_NBR = new AES_SFD_QOT_LN_NBRTypeShape3(){ Value = QuoteLineItem },
                                AES_LMS_ID = new AES_LMS_IDTypeShape7(){ Value = USID},
                                AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape3(){ Value = QUOTEID },
                                AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape7(){ Value = AccountId},
                                AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape3(){ Value = Opportunity },
                                AMOUNT = new AMOUNTTypeShape3(){ Value = LmsListPrice },
                                AMOUNT_1 = new AMOUNT_1TypeShape3(){ Value = LmsDiscountPrice},
                                AMOUNT_2 = new AMOUNT_2TypeShape3(){ Value = LmsBeforeDiscountedPrice},
                                AMOUNT_3 = new AMOUNT_3TypeShape3(){ Value = LmsAfterDiscountedPrice},
                                DESCR50 = new DESCR50TypeShape3(){ Value = ""},
                                EMPLID = new EMPLIDTypeShape7(){ Value = PSID },
                                AES_QUOT_LN_SCL=ob1
                            }
                       },
                        }
                    },
                };
                // JSON is captured before the call so a failed update still logs what was sent.
                JsonRequest = JsonConvert.SerializeObject(obj);
                CI_AES_SFDC_EMPLID_CI objservice = new CI_AES_SFDC_EMPLID_CI();


                // Uses the update operation; a SOAP fault or transport error jumps to the catch.
                Update__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape res = objservice.CI_AES_SFDC_EMPLID_CI_UP(obj);

                SalesForceDR db = new SalesForceDR();

                // The name PeopleSoftWithSDFCUpdate as last argument separates these log entries
                // from the create path's.
                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, "Success", SDID.ToString(), PSID, "PeopleSoftWithSDFCUpdate");
            }
            catch (Exception ex)
            {
                // Fault detail extraction is identical to the create path.
                System.Web.Services.Protocols.SoapException soapEx = ex as System.Web.Services.Protocols.SoapException;
                string fault = soapEx != null && soapEx.Detail != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                SalesForceDR db = new SalesForceDR();
                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, fault, SDID.ToString(), PSID, "PeopleSoftWithSDFCUpdate");
                return "error";

            }

            // Success here is an empty string, not the create path's literal; only "error" signals
            // failure.
            return "";
        }

        /// <summary>
        /// Sends only opportunity-level data through the _UD operation: no quote line, prices or
        /// scholarship array are built, so QuotelineList, ScholarshipList, QuoteLineItem and
        /// scholarship do not affect the request.
        /// </summary>
        public string PeopleSoftWithSDFCUpdatedata(string Createdby, string USID, string PSID, string AccountId, string Opportunity, string BusinessUnit, string CrseId, string Term, string FormalDescription, string OpportunityType,
           string QUOTEID, string QuoteLineItem, string SDID, string scholarship, List<LMSOpprtunity> OpportunityList, List<LMSQuote> QuoteList, List<QuoteLine> QuotelineList, List<ViewModel.Scholarship> ScholarshipList, string ClassCourse)
        {
            string JsonRequest = "";

            try
            {
                /// QUOTEID not null & empty
                if (string.IsNullOrWhiteSpace(QUOTEID))
                {
                    // Unlike the other two methods this uses IsNullOrWhiteSpace, so "   " is also
                    // replaced; e.g. Opportunity "0061A" yields "N0061A".
                    QUOTEID = "N" + Opportunity;
                }

                /// variable declaration
                string Statuses = "";
                /// oppr data binding 
                if (QuoteList != null && QuoteList.Count > 0)
                {
                    // The last quote's stage wins, as in the other paths.
                    foreach (var item in QuoteList)
                    {
                        Statuses = item.EVTELIO_Stage;

                    }

                }                

                // The row has no AES_SFLM_OPR_LN, so the request carries the opportunity fields
                // and quote number only.
                Updatedata__CompIntfc__AES_SFDC_EMPLID_CITypeShape obj = new Updatedata__CompIntfc__AES_SFDC_EMPLID_CITypeShape()
                {
                    AES_LMS_ID = new AES_LMS_IDTypeShape6 { Value = USID },
                    EMPLID = new EMPLIDTypeShape6 { Value = PSID },
                    STATUS1 = new STATUS1TypeShape2 { Value = "" },
                    AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape6 { Value = AccountId },
                    AES_SFDC_OPPR_T = new AES_SFDC_OPPR_TComplexTypeShape2[]{
                        new AES_SFDC_OPPR_TComplexTypeShape2(){
                            AES_LMS_ID = new AES_LMS_IDTypeShape6(){ Value = USID},
                        AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape6(){ Value = AccountId},
                        AES_SFDC_OPPR_ID = new AES_SFDC_OPPR_IDTypeShape2(){ Value = Opportunity },
                        BUSINESS_UNIT = new BUSINESS_UNITTypeShape2(){ Value = BusinessUnit },
                        CRSE_ID = new CRSE_IDTypeShape2(){ Value = CrseId },
                        DATETIME_CREATED = new DATETIME_CREATEDTypeShape2(){ Value = DateTime.Now },
                        DESCR = new DESCRTypeShape2(){ Value = FormalDescription },
                        DESCR30 = new DESCR30TypeShape2(){ Value = OpportunityType },
                        DESCR50 = new DESCR50TypeShape2(){ Value = Createdby },
                        EMPLID = new EMPLIDTypeShape6(){ Value = PSID },
                        OPRID = new OPRIDTypeShape2(){ Value = Createdby},
                        STRM = new STRMTypeShape2(){ Value = Term },
                        AES_SFD_QUOTE_NBR = new AES_SFD_QUOTE_NBRTypeShape2(){ Value = QUOTEID },
                        DESCR10 = new DESCR10TypeShape2(){ Value = ClassCourse },
                        DESCR20 = new DESCR20TypeShape2(){ Value = Statuses }
                        }
                    },
                };
                JsonRequest = JsonConvert.SerializeObject(obj);
                CI_AES_SFDC_EMPLID_CI objservice = new CI_AES_SFDC_EMPLID_CI();

                // A SOAP fault or transport error goes to the catch; otherwise the update is
                // logged as Success.
                Updatedata__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape res = objservice.CI_AES_SFDC_EMPLID_CI_UD(obj);



                SalesForceDR db = new SalesForceDR();

                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, "Success", SDID.ToString(), PSID, "PeopleSoftWithSDFCUpdatedata");
            }
            catch (Exception ex)
            {
                // Logged under the PeopleSoftWithSDFCUpdatedata name with the same fault-detail
                // rule.
                System.Web.Services.Protocols.SoapException soapEx = ex as System.Web.Services.Protocols.SoapException;
                string fault = soapEx != null && soapEx.Detail != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                SalesForceDR db = new SalesForceDR();
                _dR.Insert_ANTHE_Log(Opportunity, "", JsonRequest, fault, SDID.ToString(), PSID, "PeopleSoftWithSDFCUpdatedata");
                return "error";

            }

            // Empty string on success, "error" on failure.
            return "";
        }
        /// <summary>
        /// Forwards a raw JSON body to the Apex REST resource SFNonSFUser and returns the response
        /// text, or an empty string when the body is too large or no call is made.
        /// </summary>
        public string SynchedLMSUser(Stream data)
        {
            string postResult = string.Empty;
            string url = "";
            string method = "POST";
            string contentType = "application/json";
            string authHeader = "";
            string response = "";
            bool flag = true;
            SalesForceDR dbobj = new SalesForceDR();
            string objectId = string.Empty;
            string recordId = string.Empty;
            string formData = string.Empty;
            ApiComUtil apiComutil = new ApiComUtil();
            // The body is read through get1MbBytes; a buffer over 1,000,000 bytes is rejected with
            // an empty result before it is logged or sent.
            byte[] buffer = apiComutil.get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }
            else
            {
                // The bytes are decoded as UTF-8, and this exact text is both logged with the
                // caller's IP and sent as the request body.
                string userJson = System.Text.Encoding.UTF8.GetString(buffer);
                ExLog.InsertAPILog("SynchedLMSUser", "Requestloginfo: " + ExLog.GetIp(), userJson, "", "");
                SalesForceAuthentication obj = new SalesForceAuthentication();
                LoginResponseObject loginResponseobj = new LoginResponseObject();
                // The "username" app setting selects the stored token; if the key is absent the
                // indexer returns null and ToString throws, and nothing here catches it.
                string username = ConfigurationManager.AppSettings["username"].ToString();


                // The token is read from stored data first; only when it is null or empty does
                // this log in and read it again, so a call with a stored token needs no login.
                loginResponseobj = dbobj.GetAuthorisedData(username);
                if (loginResponseobj.access_token == "" || loginResponseobj.access_token == null)
                {
                    obj.login();
                    loginResponseobj = dbobj.GetAuthorisedData(username);
                }

                // The endpoint is built from the instance_url stored with the token, so the token
                // and host come from the same record.
                url = loginResponseobj.instance_url + "/services/apexrest/SFNonSFUser/";
                method = "POST";
                contentType = "application/json";
                authHeader = "Bearer " + loginResponseobj.access_token;
                // A null token also passes this check, since null is not equal to "".
                if (loginResponseobj.access_token != "")
                {
                    formData = data.ToString();
                    postResult = obj.CallMethod(url, method, contentType, authHeader, userJson, SalesForceConfig.ResponseMapping.Get.Account);
                    // An expired token shows up as the "Unauthorised" result; the method logs in,
                    // reloads the token and retries once, returning whatever the second call
                    // yields.
                    if (postResult == "Unauthorised")
                    {
                        obj.login();
                        loginResponseobj = dbobj.GetAuthorisedData(username);
                        authHeader = "Bearer " + loginResponseobj.access_token;
                        postResult = obj.CallMethod(url, method, contentType, authHeader, userJson, SalesForceConfig.ResponseMapping.Get.Account);
                    }
                }
                else
                {
                    // Reached when the token is still empty after the first refresh; one more
                    // login is tried, and the call is skipped if that also yields an empty token,
                    // leaving postResult empty.
                    obj.login();
                    loginResponseobj = dbobj.GetAuthorisedData(username);
                    authHeader = "Bearer " + loginResponseobj.access_token;
                    if (loginResponseobj.access_token != "")
                    {
                        formData = data.ToString();
                        postResult = obj.CallMethod(url, method, contentType, authHeader, userJson, SalesForceConfig.ResponseMapping.Get.Account);
                    }
                }


                // The caller gets whatever the last CallMethod returned, or an empty string when
                // no call was made.
                return postResult;
            }
        }


    }

}
