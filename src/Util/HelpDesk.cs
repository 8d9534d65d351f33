/*
 * Creates a help-desk ticket through the AppServiceClient service and reports the outcome as one
 * of two fixed messages. The category's required fields are fetched, sorted by OrderId, and each
 * is filled from the matching argument. Those fields, an HTML details block and the caller's title
 * and description go into one model passed to SaveTicket. The client is closed in the finally
 * block whatever happens.
 */
using System;
using System.Linq;
using System.Net;

namespace IxriDor.Util
{
    public class HelpDesk
    {
        /// <summary>
        /// Returns "Ticket Created" when SaveTicket returns without throwing, and "Ticket not
        /// Created" when any step in the try block throws. The ticket number SaveTicket returns is
        /// not passed back.
        /// </summary>
        public string TicketCreation(string AppId, string Appname, int CategoryId, string Categoryname, int SeverityId, string Description, string Title, string Term, string ApplicationNo, string BusinessUnit, string Course, string PSID, string inputfile, string Centerid,string Createdby)
        {
            IxriDor.HelpDeskService.AppServiceClient objAppService = new HelpDeskService.AppServiceClient();
            try
            {
                string CenterName = "", InstituteId = "", InstCollegeCode = "", CenterType = "",stopView = "44";
                // stopView is assigned "44" just above, so both fallbacks also give "44" and
                // CenterId is 44 on every call.
                int CenterId = Convert.ToInt32(stopView == null ? "44" : stopView == "" ? "44" : stopView);
                string CreatedByCenterID = Createdby;
                string centerid = Centerid;
                string centerslistid = Centerid;


                var ordercategory = objAppService.GetallCatRequiredField(CategoryId).OrderBy(x => x.OrderId);
                var listRequire = new System.Collections.Generic.List<HelpDeskService.FieldList>();
                foreach (var addcategory in ordercategory)
                {
                    HelpDeskService.FieldList addfield = new HelpDeskService.FieldList();
                    // If ID cannot be converted to a 16-bit value, the conversion throws and the
                    // method returns "Ticket not Created".
                    addfield.Id = Convert.ToInt16(addcategory.ID);


                    // Names are compared lowercased and trimmed, so " PSID " matches "psid". A
                    // name outside the five handled here gets an empty value.
                    if (addcategory.RequiredName.ToLower().Trim() == "psid")
                    {
                        addfield.Value = PSID;
                    }
                    else if (addcategory.RequiredName.ToLower().Trim() == "businessunit")
                    {
                        addfield.Value = BusinessUnit;
                    }
                    else if (addcategory.RequiredName.ToLower().Trim() == "applicationno")
                    {
                        addfield.Value = ApplicationNo;
                    }
                    else if (addcategory.RequiredName.ToLower().Trim() == "term")
                    {
                        addfield.Value = Term;
                    }
                    else if (addcategory.RequiredName.ToLower().Trim() == "course")
                    {
                        addfield.Value = Course;
                    }
                    else
                    {
                        addfield.Value = "";
                    }

                    addfield.FilePath = "";
                    listRequire.Add(addfield);
                }

                HelpDeskService.TickeInsertModelApp _data = new HelpDeskService.TickeInsertModelApp();
              
                string ApplicationTicketNumber = "";
                _data.AppId = AppId;
                _data.AppName = Appname;
                _data.CategoryId = CategoryId;
                _data.CategoryName = Categoryname;
                _data.CenterId = centerid;
                _data.centerList = centerslistid;
                _data.CenterName = centerid;

                _data.Createdby = CreatedByCenterID;
                _data.CreatedbyName = "EPMR Opportunity";
                _data.CreatedDate = DateTime.Now.ToShortDateString();
                // Each value is HTML-encoded, and this block goes in front of the caller's
                // Description in both description fields.
                string detailsHtml = "<div><p>PSID : " + WebUtility.HtmlEncode(PSID) + "</p><p>Course " + WebUtility.HtmlEncode(Course) + "</p><p>Term :" + WebUtility.HtmlEncode(Term) + "</p><p>Business Unit :" + WebUtility.HtmlEncode(BusinessUnit) + "</p><p>Application NO :" + WebUtility.HtmlEncode(ApplicationNo) + "</p></div>";
                _data.Descriptions = detailsHtml + Description;
                _data.HtmlDescriptions = detailsHtml + Description;
                _data.StatusId = 1;
                _data.TicketId = 0; ;
                _data.Title = Title;

                _data.SeverityId = 1;
                _data.FieldList = listRequire.ToArray();
                // The null test runs before ToLower, so a null path never reaches it. A path such
                // as "C:\ERP Opportunity\a.pdf" matches case-insensitively and is not attached.
                if(inputfile!="" && inputfile != null && !inputfile.ToLower().Contains("erp opportunity"))
                {
                    _data.FileLocation = inputfile;
                }
                 ApplicationTicketNumber = objAppService.SaveTicket(_data,CenterId, CreatedByCenterID,CreatedByCenterID,CreatedByCenterID, centerid, "Ticket","SaveTicket","3131",1);
                ApplicationTicketNumber = ApplicationTicketNumber.Replace("Save_", "").Trim();
            
                return "Ticket Created";
            }
            catch (Exception ex)
            {
                return "Ticket not Created";
            }
            finally
            {
                try
                {
                    // If Close throws, Abort ends the client without the graceful shutdown that
                    // Close attempts.
                    objAppService.Close();
                }
                catch (Exception)
                {
                    objAppService.Abort();
                }
            }

        }
    }
}
