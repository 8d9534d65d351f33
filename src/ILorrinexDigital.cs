#pragma warning disable CS1591
using System;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Web;
using System.Data.Entity;
using System.Web;
using System.IO;
using ServiceStack.Redis;
using Redis.Data;
using System.Net.Mail;
using IxriDor.ViewModel;
using MCPG.CCA.Util;
using System.Runtime.Caching;
using wpisoft.api.file;

namespace IxriDor
{
    /// <summary>
    /// The Name matches ILorrinexCommon's, so only the "/api/AD/" namespace tells these contracts
    /// apart.
    /// </summary>
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/AD/")]
    interface ILorrinexDigital
    {
        #region "Geography, Stream, Lead, Admission"
        /// <summary>
        /// Countries the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Country")]
        [OperationContract]
        string Country(Stream data);

        /// <summary>
        /// Every lookup operation in this region takes the raw request body as a Stream and
        /// declares no RequestFormat, so each method parses its own input.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "State")]
        string State(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "City")]
        string City(Stream data);

        /// <summary>
        /// The method named Stream takes a parameter of type Stream; inside this interface the bare
        /// name can refer to the method, so any new code here that means the System.IO type may
        /// need the full name.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Stream")]
        [OperationContract]
        string Stream(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Class")]
        string Class(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Course")]
        string Course(Stream data);
        /// <summary>
        /// The C# name and UriTemplate both say Lead, so renaming the method leaves the URL
        /// unchanged only while the template stays as it is.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Lead")]
        [OperationContract]
        string Lead(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Admission")]
        string Admission(Stream data);

        #endregion
        #region "UpdateTransStatus"
        /// <summary>
        /// Updates the trans status.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateTransStatus")]
        [OperationContract]
        string UpdateTransStatusAuto(Stream data);
        #endregion

        #region
        /// <summary>
        /// The route is defined only by the UriTemplate; the C# method name can change without
        /// moving the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetAdmissionData")]
        string GetAdmissionData(Stream data);
        #endregion
        /// <summary>
        /// Takes the whole batch as one raw body Stream, so parsing and per-item handling happen in
        /// the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateApplicationNumberBulk")]
        string UpdateApplicationNumberBulk(Stream data);
        #region "GET_NIDMaster"
        /// <summary>
        /// Gets the lms SFDCNI dmaster.
        /// </summary>
        /// <param name="ProductId">The product id.</param>
        /// <param name="SubscriptionType">Type of the subscription.</param>
        /// <param name="Keyword">The keyword.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_LMSSFDCNIDMASTER?ProductId={ProductId}&SubscriptionType={SubscriptionType}&Keyword={Keyword}", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string Get_LMSSFDCNIDMASTER(string ProductId, string SubscriptionType, string Keyword);
        #endregion

    }
}
