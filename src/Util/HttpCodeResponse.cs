/*
 * Turns status codes into JSON strings by filling one per-thread Response object with a message
 * and a numeric code, then serializing it. GetStatusbyComStatus maps the integer statuses used by
 * the API to the individual builders. Each builder overwrites ResponseMessage and ResponseCode
 * before serializing, so the returned string holds only that call's values. A later call on the
 * same thread changes the same object.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using IxriDor.AutehnticationViewModel;

namespace IxriDor.Util
{
    public static class HttpCodeResponse
    {
        /// <summary>
        /// A ThreadStatic field must not use an initializer, because that would run only for the
        /// first thread. The getter below creates the object lazily on each thread instead, so
        /// concurrent requests on different threads never share a Response.
        /// </summary>
        [ThreadStatic]
        private static Response threadResponse;

        private static Response response
        {
            get { return threadResponse ?? (threadResponse = new Response()); }
        }
        public enum ComHttpCode { Failed = 0, Accepted = 2 }

        private enum Get
        {
            OK = 200,
            Accepted = 202,
            Bad_Request = 400,
            Unauthorized = 401,
            Request_Timeout = 408,
            Forbidden = 403,
            InvalidInput = 405,
            NotImplemented = 501,
            NotFound=404,
            ToManyRequest=209
        }

        /// <summary>
        /// Get Status by Common status from api
        /// </summary>
        /// <param name="comStatus"></param>
        /// <param name="ResponseDescription"></param>
        /// <returns></returns>
        public static string GetStatusbyComStatus(int comStatus, string responseDescription = "")
        {
            string Result = string.Empty;
            // Mapping: 1 gives 200 with the description, 2 gives 202 "Accepted", 0 gives 501, 4
            // gives 405, -1 gives 401 and 5 gives 209. Status 3 and any unlisted value fall
            // through with Result still empty, so the caller receives "" rather than JSON.
            switch (comStatus)
            {
                case 1:
                    Result = Success(responseDescription);
                    break;

                case 2:
                    Result = Accepted();
                    break;

                case 0:
                    Result = Failed(responseDescription);
                    break;

                case 4:
                    Result = InvalidInput(responseDescription);
                    break;

                case 3:
                    break;

                case -1:
                    Result = UnAuthrizedAccess(responseDescription);
                    break;

                case 5:
                    Result = ToManyRequest(responseDescription);
                    break;
            }
            return Result;
        }


        /// <summary>
        /// Status : OK/Success
        /// </summary>
        /// <returns></returns>
        public static string Success(string responseDescription)
        {
            response.ResponseMessage = responseDescription;
            response.ResponseCode = (int)Get.OK;
            return JsonConvert.SerializeObject(response);
        }


        /// <summary>
        /// Status : Accepted
        /// </summary>
        /// <returns></returns>
        public static string Accepted()
        {
            // The message is the enum member name, "Accepted", since this builder takes no
            // description.
            response.ResponseMessage = Get.Accepted.ToString();
            response.ResponseCode = (int)Get.Accepted;
            return JsonConvert.SerializeObject(response);

        }

        /// <summary>
        /// Status : NotImplemented
        /// </summary>
        /// <returns></returns>
        public static string Failed(string ResponseDescription)
        {
            // An empty or null description falls back to the member name "NotImplemented"; the
            // code is 501 either way.
            response.ResponseMessage = string.IsNullOrEmpty(ResponseDescription) ? Get.NotImplemented.ToString() : ResponseDescription;
            response.ResponseCode = (int)Get.NotImplemented;
            return JsonConvert.SerializeObject(response);

        }

        /// <summary>
        /// Status : Forbidden
        /// </summary>
        /// <returns></returns>
        public static string Forbidden(string ResponseDescription)
        {
            // The message is always the member name "Forbidden", whatever description is passed,
            // and GetStatusbyComStatus never routes here.
            response.ResponseMessage = Get.Forbidden.ToString();
            response.ResponseCode = (int)Get.Forbidden;
            return JsonConvert.SerializeObject(response);
        }


        /// <summary>
        /// Status : InvalidInput
        /// </summary>
        /// <returns></returns>
        public static string InvalidInput(string ResponseDescription)
        {
            // As with the 401 and 209 builders, the passed description is not used; the message is
            // the enum member name.
            response.ResponseMessage = Get.InvalidInput.ToString();
            response.ResponseCode = (int)Get.InvalidInput;
            return JsonConvert.SerializeObject(response);

        }


        /// <summary>
        /// Status : Unauthorized
        /// </summary>
        /// <returns></returns>
        public static string UnAuthrizedAccess(string ResponseDescription)
        {
            response.ResponseMessage = Get.Unauthorized.ToString();
            response.ResponseCode = (int)Get.Unauthorized;
            return JsonConvert.SerializeObject(response);

        }


        /// <summary>
        /// Status : Too Many Request
        /// </summary>
        /// <returns></returns>
        public static string ToManyRequest(string ResponseDescription)
        {
            response.ResponseMessage = Get.ToManyRequest.ToString();
            // Produces code 209 with the message "ToManyRequest".
            response.ResponseCode = (int)Get.ToManyRequest;
            return JsonConvert.SerializeObject(response);

        }


        /// <summary>
        /// Custom Response with code 202.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public static string CustomResponse(string Message)
        {
            response.ResponseMessage = Message;
            // The code is fixed at 202 whatever the message says, unlike CustomResponseWithCode.
            response.ResponseCode = (int)Get.Accepted;
            return JsonConvert.SerializeObject(response);
        }

        /// <summary>
        /// Custom Response with the given code, or 405 if the code is not a number.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public static string CustomResponseWithCode(string responseCode, string Message)
        {
            Int32 responseCodeTemp = (int)Get.InvalidInput;
            response.ResponseMessage = Message;
            // TryParse sets responseCodeTemp to 0 on failure, so the 405 given above would be
            // lost; the else branch sets 405 again. Example: "404" gives 404, while "abc" or null
            // gives 405. There is no range check, so "999" gives 999.
            if (Int32.TryParse(responseCode, out responseCodeTemp))
            {
                response.ResponseCode = responseCodeTemp;
            }
            else
                response.ResponseCode = (int)Get.InvalidInput;
            
            return JsonConvert.SerializeObject(response);
        }

    }
}
