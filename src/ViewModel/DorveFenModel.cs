namespace IxriDor.ViewModel
{
    // Bodies sent to and read from the DorveFen (DPT) partner API by DorveFenApi, and the
    // unsubscribe request that ProductUnSubscribe receives. The names are the wire names.
    public class UserInfo { public string uid; }
    public class ActivateProduct { public string username; public string product_id; public string product_sku; }
    public class DeactivateDPTUser { public string username; public string product_sku; }
    public class MapUserSSO { public string uid; public string sso_username; }
    public class MapUserSSOPsid { public string psid; public string sso_username; }
}
