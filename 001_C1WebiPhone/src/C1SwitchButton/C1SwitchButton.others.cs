namespace C1.Web.iPhone.C1SwitchButton
{
    /// <summary>
    /// Represents the method that handles a change of the checked state.
    /// </summary>
    public delegate void CheckedChangedHandler(C1SwitchButton button);
}
