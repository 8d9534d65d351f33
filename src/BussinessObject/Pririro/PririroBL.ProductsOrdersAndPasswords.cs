/*
 * Synchronises vendor product and batch data and serves account, order and password requests.
 * Seven of the nine public methods first check the access token through
 * _kltdr.getStatusOfAccessTokenOrAccessIp and return early when that check fails.
 * UpdateBatchByVendor deserializes the incoming JSON and passes it to callVendorCreateProduct.
 * That method walks every variation and reloads the stored product request through
 * ExLog.GetJsonRequest. Depending on the business unit and delivery platform, it creates a
 * DorveFenApi product, updates or creates LtBL batches, or creates an MN product, and gathers each
 * result into BatchUpdateResponse objects that are serialized back.
 */
using IxriDor.AutehnticationViewModel;
using IxriDor.BussinessObject.LearnTron;
using IxriDor.BussinessObject.Meritnation;
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel;
using IxriDor.ViewModel.PririroViewModels;
using IxriDor.ViewModel.LearnTronViewModels;
using static IxriDor.ViewModel.MeritnationViewModels.Meritnation;
using Newtonsoft.Json;
using ServiceStack.Redis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Configuration;
using System.Text;
using System.IO;
using IxriDor.BussinessObject.DorveFen.DorveFenApi;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Returns JSON text. When at least one result was added to ListRes it is an array of
        /// BatchUpdateResponse; otherwise it is a single BatchUpdateResponse whose Response
        /// defaults to "Failed". The ReqObj and BuisnessUnit passed in are only starting values,
        /// since the loop overwrites both from each variation. Exceptions thrown outside the inner
        /// try blocks, such as those from the course description GET, the app setting read or the
        /// MN block, are not caught here and reach the caller.
        /// </summary>
        private string callVendorCreateProduct(ProductRootObject ReqObj, BatchUpdateVendorRequest ResObj, string BuisnessUnit = "")
        {
            // JsonData starts as the serialized incoming ReqObj and is later replaced by a stored
            // request; it is the text saved alongside a newly created product ID.
            string JsonData = JsonConvert.SerializeObject(ReqObj);
            string strResp = "Failed";
            // One response object is shared by the creation, batch and MN steps; each step writes
            // into it and adds it to ListRes when it finishes.
            BatchUpdateResponse Res = new BatchUpdateResponse();
            List<BatchUpdateResponse> ListRes = new List<BatchUpdateResponse>();
            List<BatchNameAndIds> BatchList = new List<BatchNameAndIds>();

            // Holds the current variation's ID and becomes WebSKU in the batch and MN results; it
            // is set inside the try below, so an early failure there leaves the previous
            // variation's ID in place.
            string VendorReqSKU = "";
            for (int v = 0; v < ResObj.variations.Count; ++v)
            {
                // A fresh response object is started only after the current one has been added to
                // ListRes; if the previous variation added nothing, its partly filled object
                // carries over into this one.
                if (ListRes.Contains(Res))
                    Res = new BatchUpdateResponse();
                /////////////////////// Call SOA Course Description API ///////////////////
                string UrlSOAIS = getVendorURL("", "UpdateCourseDescSOAIS", "");
                string erpIdSOAIS = ResObj.variations[v].erp_id.value;
                string displaynameSOAIS = ResObj.display_name.value;
                string feedUrlSOAIS = UrlSOAIS + '/' + erpIdSOAIS + '/' + displaynameSOAIS;
                string respSOAIS = CallMethod_Get(feedUrlSOAIS, "UpdateCourseDescription", "SOAIS");

                // Failures inside this try are logged and recorded on Res.Response, but the
                // variation still goes on to the batch and MN steps below.
                try
                {
                    string VariationID = ResObj.variations[v].variation_id.value;
                    VendorReqSKU = VariationID;
                    // BuisnessUnit is reassigned per variation and read again below to choose
                    // between the "007" creation path and the "006" batch path; if an exception
                    // stops execution before this line, the previous variation's value stays in
                    // effect.
                    BuisnessUnit = ResObj.variations[v].business_unit.value;
                    string DorveFen_SKU = ResObj.variations[v].dorvefen_id.value;
                    // The request ProductCreation kept under this variation (its WebSku) 
                    string JsonDataRequest = ExLog.GetJsonRequest(VariationID, 1);

                    // Without a stored request for this variation the whole product creation step
                    // is skipped and nothing is added to ListRes here.
                    if (!string.IsNullOrEmpty(JsonDataRequest))
                    {

                        // Deserialize Request to get all Attribute
                        ProductRootObject objProductUpdate = JsonConvert.DeserializeObject<ProductRootObject>(JsonDataRequest);
                        // From here on ReqObj and JsonData hold the stored request; later
                        // variations and the MN step read this replaced ReqObj, not the one passed
                        // in.
                        JsonData = JsonDataRequest;
                        ReqObj = objProductUpdate;

                        // A product is created only for business units containing "007" whose
                        // variation has no dorvefen_id yet; a variation that already carries one
                        // is left as it is.
                        if (BuisnessUnit.Contains("007") && string.IsNullOrEmpty(DorveFen_SKU))
                        {

                            try
                            {
                                CreateProductRequest Req = new CreateProductRequest();

                                // title comes from the incoming request but productname from the
                                // stored one, so the two can differ.
                                Req.title = ResObj.display_name.value;
                                Req.productname = ReqObj.erp_title.value;

                                // groups is built as stream part, then class part, then "Premium",
                                // joined by hyphens. The stream title is mapped through
                                // StreamForDorvefen, and the first class target ID goes through
                                // NumericToRoman. Only class_management.id[0] is read, so that
                                // list needs at least one entry.
                                string streamTitle = ClassCourseMapping.CourseFull(ReqObj.stream_management.target_id);
                                Req.groups = ClassCourseMapping.StreamForDorvefen(streamTitle);
                                Req.groups = Req.groups + "-" + ClassCourseMapping.NumericToRoman(ReqObj.class_management.id[0].target_id);
                                Req.groups += "-Premium";

                                string category = "";
                                // Joins the subject target IDs with commas and no trailing
                                // separator, so targets A, B, C give "A,B,C"; an empty subject
                                // list leaves category empty.
                                for (int a = 0; a < ResObj.subjects_list.id.Count; ++a)
                                {
                                    if (a + 1 == ResObj.subjects_list.id.Count)
                                        category += ResObj.subjects_list.id[a].target_id;
                                    else
                                        category += (ResObj.subjects_list.id[a].target_id) + ",";

                                }

                                Req.category = category;
                                Req.product_type = "course";
                                // "TSCR" switches product_type to "Test-Series". Any category
                                // other than "TYCR" or "OYCR", "TSCR" included, is then rewritten
                                // to "OYCR" on ResObj itself, so the plan suffix below and later
                                // variations see "OYCR".
                                if (!string.IsNullOrEmpty(ResObj.course_category.target_id))
                                {
                                    if (ResObj.course_category.target_id == "TSCR")
                                        Req.product_type = "Test-Series";
                                    if (ResObj.course_category.target_id != "TYCR" && ResObj.course_category.target_id != "OYCR")
                                    {
                                        // Default OneYr
                                        ResObj.course_category.target_id = "OYCR";
                                    }
                                }
                                // subscription_plan starts as "ITUT". A mode of "online" in any
                                // case, or one containing "other", appends "-ONCRS"; any other
                                // non-empty mode appends "-CHIP"; an empty mode appends nothing.
                                string learningmode = ResObj.variations[v].mode_of_learning.value;
                                Req.subscription_plan = "ITUT";
                                if (!string.IsNullOrEmpty(learningmode))
                                {
                                    if (learningmode.ToLower() == "online" || learningmode.ToLower().Contains("other"))
                                    {
                                        learningmode = "ONCRS";
                                    }
                                    else
                                        learningmode = "CHIP";

                                    Req.subscription_plan = Req.subscription_plan + "-" + learningmode;
                                }

                                // The category suffix is appended last. Mode "Online" with
                                // category "TSCR" traces to "ITUT-ONCRS-OYCR", while an empty mode
                                // with an empty category stays "ITUT".
                                if (!string.IsNullOrEmpty(ResObj.course_category.target_id))
                                {
                                    Req.subscription_plan = Req.subscription_plan + "-" + ResObj.course_category.target_id;
                                }

                                Req.subscription_price = ResObj.variations[v].price.value;

                                // The validity end date must match the yyyy-MM-d pattern exactly
                                // or ParseExact throws and the inner catch records the message;
                                // the parsed date is re-emitted in dd-MM-yyyy order.
                                DateTime objDateTime = DateTime.ParseExact(ResObj.course_validity.end_date, "yyyy-MM-d", System.Globalization.CultureInfo.InvariantCulture);
                                Req.subscription_expiry = objDateTime.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Req.subscription_type = "product";
                                Req.subscription_discount = "0";

                                // subscription_cost is the sum of total_amount_with_taxes over
                                // price_breakup rows whose concession flag parses to 0; rows with
                                // a non-numeric flag or total are skipped. For rows (0, 500), (1,
                                // 300), (0, 200) the cost is 700.
                                double Amount = 0;
                                double ConAmount = 0; ;
                                foreach (var price in ReqObj.price_breakup)
                                {
                                    if (double.TryParse(price.field_concession_applicable.value.ToString(), out Amount))
                                    {
                                        if (Amount == 0)
                                        {
                                            if (double.TryParse(price.field_total_amount_with_taxes.value.ToString(), out Amount))
                                            {
                                                ConAmount += Amount;
                                            }

                                        }

                                    }
                                }

                                Req.subscription_cost = ConAmount.ToString();
                                Req.description = ResObj.description.value;
                                Req.displayname = ResObj.display_name.value;

                                string jsonreq = JsonConvert.SerializeObject(Req);

                                // Any reply containing "Failed" is treated as a failure and stored
                                // verbatim on Res.Response; otherwise the reply is read as
                                // CreateProductResponse and its model becomes TbSKU.
                                string res = new DorveFenApi().CreateProduct(jsonreq);
                                if (!res.Contains("Failed"))
                                {
                                    CreateProductResponse obj = JsonConvert.DeserializeObject<CreateProductResponse>(res);
                                    // The new product ID is saved under the "Trybyte" tag against
                                    // the stored request's erp_sku, together with JsonData.
                                    ExLog.SaveJsonRequest(ReqObj.erp_sku.value, "Trybyte", JsonData, obj.model);
                                    Res.WebSKU = VariationID;
                                    Res.TbSKU = obj.model;
                                }
                                else
                                {
                                    Res.WebSKU = VariationID;
                                    Res.Response = res;
                                }

                            }
                            catch (Exception ex)
                            {
                                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                                Res.Response = ex.Message.ToString();
                            }
                            // Res is added whether creation succeeded, failed or threw, because
                            // the inner catch falls through to this line.
                            ListRes.Add(Res);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception here is recorded on Res, but Res is not added to ListRes by
                    // this catch.
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                    Res.Response = ex.Message.ToString();
                }

                //////////////////// Get Same Batch id coming from MAE/PRIRIRO and get LeartronBatchid

                string SameBatchId = "";
                string MitevikBatchID = "";
                // The batch and MN steps run only for business units containing "006". The
                // platform value picks between them: an exact "MN" skips the batch step, and any
                // value containing "MN" runs the MN step.
                if (BuisnessUnit.Contains("006"))
                {
                    if (ResObj.delivery_platform.value != "MN")
                    {
                        // ToString is called on the setting, so it must be present. The match is a
                        // substring test of this variation's erp_id against the whole setting
                        // text; a match skips all batch work and reports only WebSKU and a fixed
                        // success message.
                        string WIZIQ_ErpId = ConfigurationManager.AppSettings["ErpWiziqId"].ToString();

                        if (WIZIQ_ErpId.Contains(erpIdSOAIS))
                        {
                            Res.WebSKU = VendorReqSKU;
                            Res.Response = "WizIQ Success";
                            ListRes.Add(Res);
                        }
                        else
                        {
                            try
                            {
                                BatchCreationRootObject RequestBatchObj = new BatchCreationRootObject();
                                RequestBatchObj.courseName = ResObj.display_name.value;
                                RequestBatchObj.courseDescription = ResObj.description.value;
                                RequestBatchObj.courseImage = "";

                                // A missing product_id is treated as 0 when looking up the stored
                                // request of type 2.
                                int productId = ResObj.product_id == null ? 0 : Convert.ToInt32(ResObj.product_id.value);
                                string JsonData1 = ExLog.GetJsonRequest(productId.ToString(), 2);
                                JsonData = JsonData1;
                                // batchName is a placeholder; it is overwritten with each queued
                                // name before every creation call below.
                                RequestBatchObj.batchName = "BatchName";

                                string BatchIDsInLT = "";
                                string BatchIDsNotInLT = "";
                                string learntronBatchId = "";
                                List<int> lstLearnTronId = new List<int>();
                                List<int> Response = new List<int>();
                                List<Batch> lstBatch = new List<Batch>();

                                // Each batch detail's batch_id is a comma list. Every nonzero
                                // integer token becomes a Batch to update, and every empty token
                                // queues the batch name for creation in BatchIDsNotInLT. For
                                // "12,0,34", batches 12 and 34 are queued for update under the
                                // same name; for "" the name is queued for creation; for "12,"
                                // both happen. Zero and non-numeric tokens are ignored.
                                for (int i = 0; i < ResObj.live_course_details.Count; ++i)
                                {
                                    for (int j = 0; j < ResObj.live_course_details[i].batch_details.Count; ++j)
                                    {
                                        MappedBatchId batchIds = new MappedBatchId();
                                        BatchNameAndIds batchNameAndIds = new BatchNameAndIds();
                                        // SameBatchId comes from the parent live course detail and
                                        // is shared by all of its batch details.
                                        SameBatchId = ResObj.live_course_details[i].same_batch_id;
                                        MitevikBatchID = ResObj.live_course_details[i].batch_details[j].galbelix_batch_id.value;
                                        if (!string.IsNullOrEmpty(SameBatchId))
                                        {
                                            batchIds.SameBatchId = SameBatchId;
                                        }
                                        if (!string.IsNullOrEmpty(MitevikBatchID))
                                        {
                                            batchIds.MitevikBatchID = MitevikBatchID;
                                        }
                                        learntronBatchId = ResObj.live_course_details[i].batch_details[j].batch_id.value;
                                        string[] learnTronIDs = learntronBatchId.Split(',').ToArray();
                                        bool res = false;
                                        for (int k = 0; k < learnTronIDs.Length; ++k)
                                        {
                                            if (int.TryParse(learnTronIDs[k], out int tmp))
                                            {
                                                if (tmp != 0)
                                                {
                                                    Batch batch = new Batch();
                                                    batch.batchId = tmp;
                                                    batch.batchName = ResObj.live_course_details[i].batch_details[j].batch_name.value;
                                                    lstBatch.Add(batch);
                                                    batchNameAndIds.SameBatchId = SameBatchId;
                                                    batchNameAndIds.MitevikBatchID = MitevikBatchID;
                                                    batchNameAndIds.LearntronBatchId = learntronBatchId;
                                                    res = true;
                                                }
                                            }
                                            if (string.IsNullOrEmpty(learnTronIDs[k]))
                                            {
                                                BatchIDsNotInLT = BatchIDsNotInLT + ResObj.live_course_details[i].batch_details[j].batch_name.value + ",";
                                                batchNameAndIds.SameBatchId = SameBatchId;
                                                batchNameAndIds.MitevikBatchID = MitevikBatchID;
                                                batchNameAndIds.BatchName = ResObj.live_course_details[i].batch_details[j].batch_name.value;
                                                res = true;
                                            }
                                        }
                                        // At most one BatchNameAndIds record is kept per batch
                                        // detail, and only when some token was usable; the flag is
                                        // reset for the next detail.
                                        if (res)
                                        {
                                            BatchList.Add(batchNameAndIds);
                                            res = false;
                                        }
                                    }
                                }
                                // All existing batch IDs go out together in one BatchUpdation call
                                // as a JSON stream, and only when at least one nonzero ID was
                                // found.
                                if (lstBatch.Count > 0)
                                {
                                    string jsnData = JsonConvert.SerializeObject(lstBatch);
                                    string AccessToken = new Authorization().getAccessTokenVendor("Mitevik");
                                    Stream FilePath = new MemoryStream(Encoding.UTF8.GetBytes(jsnData ?? ""));
                                    strResp = new LtBL().BatchUpdation(AccessToken, FilePath);

                                    lstLearnTronId = new List<int>();
                                    // The reply is an envelope whose ResponseMessage holds a JSON
                                    // list of batch results. Found IDs are collected, and each
                                    // missing ID is appended to Res.Response as "Batch Not Found:
                                    // " plus the ID. An empty ResponseMessage leaves the found
                                    // list empty.
                                    if (!strResp.Contains("Failed"))
                                    {
                                        AutehnticationViewModel.Response objResponse = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(strResp);
                                        if (!string.IsNullOrEmpty(objResponse.ResponseMessage))
                                        {
                                            var BatchResponse = JsonConvert.DeserializeObject<List<ViewModel.LearnTronViewModels.BatchUpdationResponseObject>>(objResponse.ResponseMessage);
                                            for (int i = 0; i < BatchResponse.Count; ++i)
                                            {
                                                if (BatchResponse[i].isFound == true)
                                                {
                                                    lstLearnTronId.Add(BatchResponse[i].batchId);
                                                }
                                                else
                                                {
                                                    Res.Response += "Batch Not Found: " + BatchResponse[i].batchId.ToString() + " ";
                                                }

                                            }
                                            if (lstLearnTronId.Count > 0)
                                                BatchIDsInLT = string.Join(",", lstLearnTronId.Select(n => n.ToString()).ToArray());
                                            if (!string.IsNullOrEmpty(BatchIDsInLT))
                                            {
                                                objResponse.ResponseMessage = BatchIDsInLT;
                                            }

                                        }

                                    }
                                    else

                                    { Res.Response = strResp; }


                                    List<MappedBatchId> lstbatchId = new List<MappedBatchId>();
                                    // A BatchList record counts as updated when its comma list of
                                    // IDs contains any found ID as text, so found ID 12 matches a
                                    // record holding "12,34". Matched records are reported with
                                    // LearntronBatchId "Updated", and unmatched ones are left out.
                                    // If the update call failed, nothing matches and BatchIds ends
                                    // up empty.
                                    for (int i = 0; i < BatchList.Count; ++i)
                                    {
                                        bool isFound = false;
                                        for (int j = 0; j < lstLearnTronId.Count; ++j)
                                        {
                                            if (!string.IsNullOrEmpty(BatchList[i].LearntronBatchId))
                                            {
                                                if (BatchList[i].LearntronBatchId.Contains(lstLearnTronId[j].ToString()))
                                                {
                                                    isFound = true;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                isFound = false;
                                            }


                                        }
                                        if (isFound == true)
                                        {
                                            MappedBatchId batchIds1 = new MappedBatchId();
                                            batchIds1.SameBatchId = BatchList[i].SameBatchId;
                                            batchIds1.MitevikBatchID = BatchList[i].MitevikBatchID;
                                            if (!string.IsNullOrEmpty(BatchList[i].LearntronBatchId))
                                                batchIds1.LearntronBatchId = "Updated";
                                            lstbatchId.Add(batchIds1);
                                        }
                                    }

                                    Res.BatchIds = lstbatchId;
                                    Res.WebSKU = VendorReqSKU;
                                }

                                // Each queued name gets its own BatchCreation call; the trailing
                                // comma in BatchIDsNotInLT yields an empty last entry, which the
                                // empty check skips.
                                if (!string.IsNullOrEmpty(BatchIDsNotInLT))
                                {
                                    string[] split = BatchIDsNotInLT.Split(',');
                                    for (int i = 0; i < split.Length; ++i)
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(split[i]))
                                            {
                                                RequestBatchObj.batchName = split[i];
                                                // The subject list is rebuilt for every call so
                                                // subjects are not repeated across names; each
                                                // subject is sent by its target_id with an empty
                                                // image.
                                                RequestBatchObj.subjects = new List<Subject>();
                                                foreach (var subject in ResObj.subjects_list.id)
                                                {
                                                    var Id = subject;
                                                    RequestBatchObj.subjects.Add(new Subject { subjectName = Id.target_id, subjectImage = "" });
                                                }

                                                string jsonStr = JsonConvert.SerializeObject(RequestBatchObj);
                                                string AccessToken = new Authorization().getAccessTokenVendor("Mitevik");
                                                Stream FilePath = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr ?? ""));
                                                strResp = new LtBL().BatchCreation(AccessToken, FilePath);
                                                if (!strResp.Contains("Failed"))
                                                {
                                                    AutehnticationViewModel.Response objResponse = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(strResp);
                                                    if (!string.IsNullOrEmpty(objResponse.ResponseMessage))
                                                    {
                                                        // The creation reply carries a course ID, stored as
                                                        // LearnTronSKU so the last successful call wins, and
                                                        // one batch ID per subject, joined with commas; IDs
                                                        // 101 and 102 give "101,102".
                                                        var BatchResponse = JsonConvert.DeserializeObject<BatchCreationResponseObject>(objResponse.ResponseMessage);
                                                        Res.LearnTronSKU = BatchResponse.courseId.ToString();

                                                        Response = new List<int>();
                                                        for (int j = 0; j < BatchResponse.subjects.Count; ++j)
                                                        {
                                                            Response.Add(BatchResponse.subjects[j].batchId);
                                                        }

                                                        BatchIDsInLT = "";
                                                        if (Response.Count > 0)
                                                            BatchIDsInLT = string.Join(",", Response.Select(n => n.ToString()).ToArray());

                                                        // The new IDs are written onto the first BatchList
                                                        // record whose BatchName equals the name just
                                                        // created; records built only from update tokens
                                                        // have no BatchName and never match.
                                                        List<BatchNameAndIds> batchNameAndIdsObj = BatchList.Where(x => x.BatchName == RequestBatchObj.batchName).ToList();
                                                        if (batchNameAndIdsObj != null && batchNameAndIdsObj.Count >= 1)
                                                        {
                                                            batchNameAndIdsObj[0].LearntronBatchId = BatchIDsInLT;
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    // A failed creation reply is stored on LearnTronSKU
                                                    // rather than on Response.
                                                    Res.LearnTronSKU = strResp;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                                            Res.Response = ex.Message.ToString();
                                        }
                                    }

                                    // When any creation was queued, BatchIds is rebuilt from every
                                    // BatchList record with its raw ID list, which replaces the
                                    // list produced by the update step above.
                                    List<MappedBatchId> lstbatchId1 = new List<MappedBatchId>();
                                    for (int i = 0; i < BatchList.Count; ++i)
                                    {
                                        MappedBatchId batchIds1 = new MappedBatchId();
                                        batchIds1.SameBatchId = BatchList[i].SameBatchId;
                                        batchIds1.MitevikBatchID = BatchList[i].MitevikBatchID;
                                        batchIds1.LearntronBatchId = BatchList[i].LearntronBatchId;
                                        lstbatchId1.Add(batchIds1);
                                    }

                                    Res.BatchIds = lstbatchId1;
                                    Res.WebSKU = VendorReqSKU;
                                }
                                // Res is added once for the batch step, after both update and
                                // creation have written into it.
                                ListRes.Add(Res);
                            }
                            catch (Exception ex)
                            {
                                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                                Res.Response = ex.Message.ToString();
                            }
                        }

                        // Meritnation product creation
                        if (ResObj.delivery_platform.value.Contains("MN"))
                        {
                            if (!string.IsNullOrEmpty(ResObj.delivery_platform.value))
                            {
                                MNProductCreateRequest objMNRequest = new MNProductCreateRequest();
                                List<MNProductCreateRequest> objProduct = new List<MNProductCreateRequest>();
                                StringBuilder sb = new StringBuilder();
                                string SubjectIds = "";
                                // Each subject id is appended followed by a separator, and the
                                // last character is removed afterwards; an empty subject list
                                // leaves SubjectIds empty.
                                if (ResObj.subjects_list.id.Count > 0)
                                {
                                    foreach (var subjectIds in ResObj.subjects_list.id)
                                    {
                                        var Id = subjectIds;
                                        sb.Append(Id.id + ','); // line with Text.StringBuilder  
                                        SubjectIds = sb.ToString();
                                    }
                                }
                                if (SubjectIds.Length > 0)
                                    SubjectIds = SubjectIds.Remove(SubjectIds.Length - 1);
                                // erpCourseId always comes from the first variation, not the
                                // current one, and must be numeric for Convert.ToInt32. The start
                                // and end dates need at least 10 characters for Substring. No try
                                // surrounds these steps in this method.
                                string erp_CourseId = ResObj.variations[0].erp_id.value;
                                string ProductStartDate = ResObj.course_validity.start_date.Substring(0, 10);
                                string ProductEndDate = ResObj.course_validity.end_date.Substring(0, 10);
                                objMNRequest.mnSku = ResObj.mnSku.value;
                                objMNRequest.erpCourseId = Convert.ToInt32(erp_CourseId);
                                objMNRequest.websiteProductId = ResObj.product_id.value;
                                // webSku and title come from ReqObj, which here holds the stored
                                // request loaded for the last variation that had one.
                                objMNRequest.webSku = ReqObj.erp_sku.value;
                                objMNRequest.title = ReqObj.erp_title.value;
                                objMNRequest.displayName = ResObj.display_name.value;
                                objMNRequest.productStartDate = ProductStartDate;
                                objMNRequest.productEndDate = ProductEndDate;
                                objMNRequest.subjectIds = SubjectIds;
                                objMNRequest.@class = ResObj.@class.value;
                                objMNRequest.stream = ResObj.stream.value;
                                objMNRequest.status = ResObj.status.value;
                                string JsonDataMN = JsonConvert.SerializeObject(objMNRequest);

                                string ResponseMessageMN = new MNFunction().ProductCreationMN(JsonDataMN);

                                // A reply that cannot be parsed leaves the empty object in place,
                                // so data is null and mnSku is reported as "0".
                                var DeserializeObjectMN = new MNProductCreationResp();
                                try
                                {
                                    DeserializeObjectMN = JsonConvert.DeserializeObject<MNProductCreationResp>(ResponseMessageMN);
                                }
                                catch (Exception)
                                {
                                }

                                if (DeserializeObjectMN.data != null)
                                {
                                    // When the reply has data but no mnSku, the incoming mnSku is
                                    // echoed back.
                                    if (DeserializeObjectMN.data.mnSku != null)
                                    {
                                        Res.mnSku = DeserializeObjectMN.data.mnSku;
                                    }
                                    else
                                    {
                                        Res.mnSku = ResObj.mnSku.value;
                                    }
                                    Res.WebSKU = VendorReqSKU;
                                    ListRes.Add(Res);
                                }
                                else
                                {
                                    Res.mnSku = "0";
                                    Res.WebSKU = VendorReqSKU;
                                    ListRes.Add(Res);
                                }

                            }
                        }
                    }
                }
            }


            // ListRes is empty when no step added a result, for example when the business unit
            // matches neither path; the shared Res is then returned alone and keeps any error
            // message it collected.
            if (ListRes.Count == 0)
            {
                if (string.IsNullOrEmpty(Res.Response))
                {                    
                    Res.Response = "Failed";
                }
                

                strResp = JsonConvert.SerializeObject(Res);
            }
            else
                strResp = JsonConvert.SerializeObject(ListRes);
            return strResp;
        }

        /// <summary>
        /// After the token check, the payload is sent with basic authentication to the
        /// KeltoConcessionnApiTest vendor URL, and the raw reply is wrapped in a status envelope.
        /// Replies containing "Unprocessable Entity" or "Failed" use status 0 and all others status
        /// 1. A failed token check uses -1 and an exception uses 4.
        /// </summary>
        public string ConcessionMaster(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Res = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Res;
            }
            else
            {
                try
                {
                    string getVendorUrl = getVendorURL(Data, "KeltoConcessionnApiTest", MethodBase.GetCurrentMethod().Name);
                    string strResp = CallMethodBasicAuth(getVendorUrl, Data, "ConcessionMaster");
                    if (strResp.Contains("Unprocessable Entity"))
                    {
                        return HttpCodeResponse.GetStatusbyComStatus(0, strResp);
                    }
                    else if (strResp.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(0, strResp);
                    else
                        return HttpCodeResponse.GetStatusbyComStatus(1, strResp);
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                    return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Follows the same flow as ConcessionMaster against the MitevikProductCreationApi URL. On
        /// success, the status-1 envelope is deserialized, its ResponseMessage is replaced by the
        /// raw vendor reply, and the envelope is re-serialized. On exception the request data is
        /// logged with the error.
        /// </summary>
        public string ProductUpdation(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Res = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Res;
            }
            else
            {
                try
                {
                    string getVendorUrl = getVendorURL(Data, "MitevikProductCreationApi", MethodBase.GetCurrentMethod().Name);
                    string strResp = CallMethodBasicAuth(getVendorUrl, Data, "ProductUpdation");
                    if (strResp.Contains("Unprocessable Entity"))
                    {
                        return HttpCodeResponse.GetStatusbyComStatus(0, strResp);
                    }
                    else if (strResp.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(0, strResp);
                    else
                    {
                        string tmpString = HttpCodeResponse.GetStatusbyComStatus(1, "");
                        Response respObj = new Response();
                        respObj = JsonConvert.DeserializeObject<Response>(tmpString);
                        respObj.ResponseMessage = strResp;
                        return JsonConvert.SerializeObject(respObj);
                    }
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, Data);
                    return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// The whole vendor JSON is deserialized into BatchUpdateVendorRequest and passed on with
        /// an empty ProductRootObject, which callVendorCreateProduct fills from stored requests.
        /// Exceptions, including those escaping callVendorCreateProduct, become a status-4
        /// envelope.
        /// </summary>
        public string UpdateBatchByVendor(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string jsonStr = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return jsonStr;
            }
            else
            {
                string ResponseFOrCreateBatch = "";
                try
                {
                    // Istead Of creating and send all Data. This APi Recieve Whole JSon
                    // To Convert in Respective Unit
                    // Deserialize
                    BatchUpdateVendorRequest ResObj = JsonConvert.DeserializeObject<BatchUpdateVendorRequest>(Data);
                    ProductRootObject ReqObj = new ProductRootObject();
                    ResponseFOrCreateBatch = callVendorCreateProduct(ReqObj, ResObj);


                }
                catch (Exception ex)
                {
                    ResponseFOrCreateBatch = HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
                }
                // Logging sits after the catch, so every call that passed the token check is
                // recorded with its request and response under "UpdateBatchMitevik".
                ExLog.InsertAPILog("UpdateBatchMitevik", "IxriDor", Data, ResponseFOrCreateBatch, "");
                return ResponseFOrCreateBatch;
            }
        }

        //For API Check User Exist
        //Email address will be provided in input and it should output success True/False
        public string CheckUserExist(string AccessToken, string Email)
        {
            // A failed token check returns Authorization.GetUnauthorized rather than a status
            // envelope built by GetStatusbyComStatus.
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                return Authorization.GetUnauthorized();
            }
            else
            {
                // The user counts as existing when GetUserInfo returns an object with a non-empty
                // uid. The reply is status 1 with "True" or status 0 with "False". Lookup
                // exceptions are not caught here.
                bool Result = false;
                string uid = "";
                UserInfo ObjUserInfo = DorveFenApi.GetUserInfo(Email);
                if (ObjUserInfo != null)
                    uid = ObjUserInfo.uid;

                if (!string.IsNullOrEmpty(uid))
                {
                    Result = true;
                    return HttpCodeResponse.GetStatusbyComStatus(1, Result.ToString());
                }
                else
                    return HttpCodeResponse.GetStatusbyComStatus(0, Result.ToString());
            }
        }

        /// <summary>
        /// Deserializes the transaction and forwards its fields, in the order shown, to
        /// _kltdr.SaveTransactionNewonline, returning that method's string unchanged. On any
        /// exception the reply is "Fail" followed by the inner exception's text, or by the
        /// exception's own text when it has no inner one.
        /// </summary>
        public string SaveTransactionNewOnlineOld(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Res = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Res;
            }
            else
            {
                string Responseofsaving = "Fail";
                try
                {
                    SaveTransactionOnlineNew SaveTransObj = JsonConvert.DeserializeObject<SaveTransactionOnlineNew>(Data);
                    Responseofsaving = _kltdr.SaveTransactionNewonline(SaveTransObj.UserID, SaveTransObj.FirstName, SaveTransObj.LastName, SaveTransObj.Email, SaveTransObj.VoucherID, SaveTransObj.TransactionAmount, SaveTransObj.centerid, SaveTransObj.CourseName, SaveTransObj.Source
                        , SaveTransObj.regno, SaveTransObj.usid, SaveTransObj.Installment_Detail, SaveTransObj.PSEMPID, SaveTransObj.STRM, SaveTransObj.Courseid, SaveTransObj.Cashierofficer, SaveTransObj.itemTypes);
                }
                catch (Exception ex)
                {
                    Responseofsaving += (ex.InnerException ?? ex).ToString();
                }
                return Responseofsaving;
            }
        }

        /// <summary>
        /// Returns the serialized OrderHistory result for the PSID. On exception it logs and
        /// returns "0", so callers have to tell "0" apart from JSON.
        /// </summary>
        public string WebsiteOrderHistory(string AccessToken, string PSID)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Res = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Res;
            }
            else
            {
                string Response = "0";
                try
                {
                    Response = JsonConvert.SerializeObject(_kltdr.OrderHistory(PSID));
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                }
                return Response;
            }
        }

        public string WebsiteReceipt(string AccessToken, string Key)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Res = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Res;
            }
            else
            {
                string Response = "0";
                try
                {
                    // Key must split on '@' into exactly four parts, which are passed in order to
                    // _kltdr.WebsiteReceipt. "a@b@c@d" works, while three or five parts return "0"
                    // without a lookup, as does any exception.
                    string[] Keys = Key.Split('@');
                    if (Keys.Length == 4)
                    {
                        Response = JsonConvert.SerializeObject(_kltdr.WebsiteReceipt(Keys[0], Keys[1], Keys[2], Keys[3]));
                    }
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                }
                return Response;
            }
        }

        /// <summary>
        /// Validate Password
        /// </summary>
        /// <param name="PSID">PSID</param>
        /// <param name="Password">Password</param>
        /// <returns></returns>
        public string ValidatePassword(string PSID, string Password)
        {
            // No access token is checked here. The password arrives as Base64 of UTF-8 text and is
            // decoded before validation; invalid Base64 throws, and the catch turns that into
            // "False".
            string returnValue = "False";
            string Req = "PSID: " + PSID;
            try
            {
                byte[] NewPass = Convert.FromBase64String(Password);
                string Ppassword = System.Text.Encoding.UTF8.GetString(NewPass);
                // Only the part of PSID before the first '@' is validated, so "123@x" uses "123";
                // a PSID without '@' is used whole.
                string[] PSIDs = PSID.Split('@');
                string PSID1 = PSIDs[0].ToString();
                returnValue = _kltdr.ValidatePassword(PSID1, Ppassword);
            }
            catch (Exception ex)
            {
                returnValue = "False";
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
            }

            // Written on both success and failure, with the result string and a request text that
            // holds only the PSID.
            ExLog.InsertAPILog("ValidatePassword", "Mitevik", Req, returnValue, "");
            return returnValue;
        }


        /// <summary>
        /// Reset Password
        /// </summary>
        /// <param name="PSID">PSID</param>
        /// <param name="NewPassword">NewPassword</param>
        /// <returns></returns>
        public string ResetPassword(string PSID, string NewPassword)
        {
            // No token check here either. Unlike ValidatePassword, the PSID is passed whole
            // without splitting on '@', and the new password is passed as received, with no Base64
            // decoding.
            string returnValue = "False";
            string Req = "PSID: " + PSID;
            try
            {
                returnValue = _kltdr.ResetPassword(PSID, NewPassword);
            }
            catch (Exception ex)
            {
                returnValue = "False";
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
            }

            // Logged in the same way as ValidatePassword, with only the PSID as the request text
            // and the result string as the response.
            ExLog.InsertAPILog("ResetPassword", "Mitevik", Req, returnValue, "");
            return returnValue;
        }

    }
}
