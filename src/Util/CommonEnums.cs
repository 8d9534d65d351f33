namespace IxriDor.Util
{
    // Status codes handed to HttpCodeResponse.GetStatusbyComStatus, which answers only for
    // 1 (OK with message), 2 (Accepted), 0 (Failed with message), 4 (InvalidInput), -1 (Unauthorized), 5 (too many requests).
    public static class CommonEnums
    {
        public enum StatusCode { Failed = 0, Success = 1 }
    }

    public enum HttpCodes { Unauthorized = -1, ServerError = 0, ComInternalServererr = 0, NotFound = 0, ExRes = 1, Accepeted = 2 }

    public enum comStatus { unauthorized = -1, internalservererror = 0 }

    public enum ComServiceStatus { Unauthorized = -1, Failed = 0, Result = 1, InvalidDataOrDataType = 4 }

    public enum HttpStatusCodeComplete { TokenNotMatching = -1, InternalServerError = 0, OK = 1, IncorrectJson = 4 }

    // Passed without a cast, so plain int constants.
    public static class EnumData
    {
        public static class ComReturnStatus { public const int Unauthorized = -1; }
    }

    public static class ErrorCodes
    {
        public const int InvalidToken = -1, Fail = 0, UnProcessable = 0, Success = 1, InvalidData = 4;
    }
}
