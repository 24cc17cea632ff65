namespace ObnoRel
{
    /// <summary>
    /// A camera's recognition accuracy setting; stored by name in the LPR server settings.
    /// </summary>
    public enum AccuracyLevelEnum
    {
        AL_High,
        als80,
        als95,
        als99,
        als101,
        als104
    }
}
