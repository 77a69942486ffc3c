namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// The mode a mass scheduling form opens in; its name is used in form titles.
    /// </summary>
    public enum DisplayState
    {
        Add,
        Edit,
        View,
        Delete
    }
}
