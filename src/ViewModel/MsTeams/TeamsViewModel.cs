/*
 * Nested classes that only hold data, grouped under TeamsViewModel, with no methods and no
 * validation. There are user-creation request shapes from two sources, a creation response and an
 * error wrapper nesting error, inner-error and detail objects. There are also channel,
 * immutable-id and subscription payloads. Every member is public, mixing plain fields with
 * auto-properties. Reference-typed members start as null until assigned.
 */
using System;

namespace IxriDor.ViewModel.MsTeams
{
    public class TeamsViewModel
    {
        public class CreateUserReqERP
        {
            public string PSID;
            public string FirstName;
            public string LastName;
            public string DOB;
            public string BU;
            public string jobTitle;
        }
        public class CreateUserReqTeam
        {
            public bool accountEnabled;
            public string displayName;
            /// <summary>
            /// Nothing creates a Password here, so this stays null until a caller assigns one.
            /// </summary>
            public Password passwordProfile;
            public string userPrincipalName;
            public string mailNickname;
        }
        public class Password
        {
            public string password;
            /// <summary>
            /// Defaults to false, so a forced change happens only when a caller sets it to true.
            /// </summary>
            public bool forceChangePasswordNextSignIn = false;
        }
        public class CreateUserResTeams
        {
            public Uri OdataContext { get; set; }
            public string Id { get; set; }
            /// <summary>
            /// Typed as object[], so no element type is enforced for the phone entries.
            /// </summary>
            public object[] BusinessPhones { get; set; }
            public string DisplayName { get; set; }
            public string GivenName { get; set; }
            public string JobTitle { get; set; }
            public string Mail { get; set; }
            public string MobilePhone { get; set; }
            public string OfficeLocation { get; set; }
            public string PreferredLanguage { get; set; }
            public string Surname { get; set; }
            public string UserPrincipalName { get; set; }
        }
        public class ERPResCreateUser
        {
            public string Id { get; set; }
            public string UserPrincipalName { get; set; }
            public string Status { get; set; }
            public string PSID { get; set; }
            public string Message { get; set; }
            public string code { get; set; }
        }
        public class CreateUserError
        {
            /// <summary>
            /// The whole error payload sits under this one property, which is null on a new
            /// instance.
            /// </summary>
            public Error Error { get; set; }
        }

        public class Error
        {
            public string Code { get; set; }
            public string Message { get; set; }
            public InnerError InnerError { get; set; }
            /// <summary>
            /// An array that may hold any number of target and code pairs, or be null.
            /// </summary>
            public Detail[] Details { get; set; }
        }

        public class Detail
        {
            public string Target { get; set; }
            public string Code { get; set; }
        }

        public class InnerError
        {
            /// <summary>
            /// DateTimeOffset and Guid are value types, so an unset InnerError holds
            /// DateTimeOffset.MinValue and Guid.Empty rather than null.
            /// </summary>
            public DateTimeOffset Date { get; set; }
            public Guid RequestId { get; set; }
        }

        public class CreateChannel
        {
            public string displayName { get; set; }
            public string description { get; set; }
        }
        public class immutableIdModel
        {
            public string ImmutableId { get; set; }
        }
        public class CreateSubscriptions
        {
            public string changeType { get; set; }
            public string notificationUrl { get; set; }
            public string resource { get; set; }
            /// <summary>
            /// Held as a string, so no date format is checked here; UpdateSubscriptions below
            /// carries only this same string.
            /// </summary>
            public string expirationDateTime { get; set; }
            public string clientState { get; set; }
        }
        public class UpdateSubscriptions
        {
            public string expirationDateTime { get; set; }
        }
    }
}
