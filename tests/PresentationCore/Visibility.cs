namespace System.Windows
{
    /// <summary>
    /// A stand-in for the tests, not WPF: the one PresentationCore type that the program's models
    /// keep in a field (MainVM.VatData.Visibility), so that Estimate and the totals load on .NET 10.
    /// </summary>
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
