namespace DwgGrillToolControl
{
    /// <summary>
    /// The kind of a drawing text (textInfo.txtType). No code in this library sets or reads it, so
    /// no kinds are named yet.
    /// </summary>
    public enum TxtType
    {
    }
}
