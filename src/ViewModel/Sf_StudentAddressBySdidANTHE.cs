/*
 * Declares data-only classes whose public members carry values between callers; none has methods,
 * constructors or validation, so every string and list member starts as null until set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using IxriDor;
using System.Web.Script.Serialization;

namespace IxriDor.ViewModel
{
	/// <summary>
	/// Unlike the other classes here, its members are public fields rather than properties.
	/// </summary>
	public class SFStudentAddressBySdidANTHE
	{

		public string Address1;
		public string Address2;
		public string Address_Type;
		public string City;
		public string State;
		public string Country;
		public string Pincode;


	}
	public class SFAdmissionResponseProductDetailANTHE
	{
		public string sd_id { get; set; }
		public string opportunity_id { get; set; }

		public string message { get; set; }

	}
	public class LMSleadwithAccesstokenANTHE
	{
		public string AccessToken { get; set; }

		/// <summary>
		/// Null until assigned, so code that enumerates it must set or check it first.
		/// </summary>
		public List<LMSLeadObject> Data { get; set; }

	}
	public class GetstdDetailsResponse
	{
		public string USID { get; set; }
		public string SDID { get; set; }
		public string PSID { get; set; }
		public string message { get; set; }
		public string success { get; set; }

	}
	public class ConcesssionApprovalModel
	{
		public string AccessToken { get; set; }
		public string BU { get; set; }
		public string Concesssion { get; set; }

	}
	public class GetDocStatus
	{
		public string ApplicationId { get; set; }
		public string EMPLID { get; set; }
		public string crseid { get; set; }
		public string Bu { get; set; }
		public string year { get; set; }
		public string AccessToken { get; set; }
	}
	public class LmsByPassModel
	{
		public string allOrNone { get; set; }
		/// <summary>
		/// Typed as object, so records of any shape can be added without compile-time checks.
		/// </summary>
		public List<object> records { get; set; }
	}
	public class attributes
	{
		public string type { get; set; }
	}
}
