/*
 * Pushes a student's photo data and roll number to the ERP through the AES_ANTHE_ROLL_IMG_CI
 * create call and reports "Success" or "Failed". Only exceptions are written to the photo sync
 * log; a null response returns "Failed" with no log row.
 */
using IxriDor.DataRepository.LorrinexCom;
using IxriDor.UpdatePhoto;
using System;
using System.Web.Services.Protocols;

namespace IxriDor.Util.PeopleSoft
{
   public class SynchPhotoERP
    {
        public string SynchPhoto(string PSID,string PhotoByte,string RollNo)
        {
            LorrinexComDR ObjLorrinexComDR = new LorrinexComDR();
            string res = "Failed";
            try
            {
            #region Creating 1st IntegrationGateway

            Create__CompIntfc__AES_ANTHE_ROLL_IMG_CITypeShape Relay = new Create__CompIntfc__AES_ANTHE_ROLL_IMG_CITypeShape();

            Relay.EMPLID = new EMPLIDTypeShape() { Value = PSID };
            Relay.DESCRLONG = new DESCRLONGTypeShape() { Value = PhotoByte };
            Relay.AES_FLAG = new AES_FLAGTypeShape() { Value = "Y" };
            Relay.AES_EXT_ROLL_NO = new AES_EXT_ROLL_NOTypeShape() { Value = RollNo };
            CI_AES_ANTHE_ROLL_IMG_CI MyCreateObj = new CI_AES_ANTHE_ROLL_IMG_CI();
            Create__CompIntfc__AES_ANTHE_ROLL_IMG_CIResponseTypeShape Createresponse = MyCreateObj.CI_AES_ANTHE_ROLL_IMG_CI_C(Relay);

            // Any non-null response counts as success, and its content is not inspected.
            if (Createresponse != null)
            {
                res = "Success";
            }
                #endregion Creating 1st IntegrationGateway
            }
            catch (Exception ex)
            {
                res = "Failed";
                 // A failure that is not a SoapException logs its message in place of the SOAP
                 // detail.
                 string getdetail = (ex is SoapException && ((SoapException)ex).Detail != null) ? ((SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                // This log call runs only when building the request or the create call throws.
                ObjLorrinexComDR.Synch_Photo_Log(PSID, PhotoByte, res, getdetail);
            }
            return res;
        }
    }
}
