namespace IxriDor.ViewModel.WizIq
{
    // Base of StudentClass; no caller reads a member of its own.
    public class DateTimeModel { }
}
