/*
 * Wraps a single target_id string, readable and settable with no checks.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class Vid
    {
        private string _target_id;

        public string target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }
    }

}
