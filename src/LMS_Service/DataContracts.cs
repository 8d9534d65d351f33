// Data contracts named by the LMS service contract (ILMSServices, IRestService); no caller reads their members.
namespace IxriDor.LMS_Service {
    using System.Runtime.Serialization;

    [DataContract(Name="AIATSData", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class AIATSData { }
    [DataContract(Name="Get_Result_Result", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class Get_Result_Result { }
    [DataContract(Name="Get_Anytse_Result_Result", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class Get_Anytse_Result_Result { }
    [DataContract(Name="LMSStudentStatus", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class LMSStudentStatus { }
    [DataContract(Name="Result", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class Result { }
    [DataContract(Name="Student", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class Student { }
    [DataContract(Name="StudentDetail", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class StudentDetail { }
    [DataContract(Name="StudentDetailViewModel", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class StudentDetailViewModel { }
    [DataContract(Name="StudentDetails", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class StudentDetails { }
    [DataContract(Name="User", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class User { }
    [DataContract(Name="UserDetail", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class UserDetail { }
    [DataContract(Name="VoucherResult", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class VoucherResult { }
    [DataContract(Name="model", Namespace="http://schemas.datacontract.org/2004/07/LMSWcfServices.Model")] public partial class model { }
}
