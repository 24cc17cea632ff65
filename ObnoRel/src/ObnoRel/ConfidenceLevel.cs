namespace ObnoRel
{
    /// <summary>
    /// How sure the recognition is of a plate reading, lowest first.
    /// </summary>
    public enum ConfidenceLevel
    {
        Moderate = 1,
        High,
        Certified,
        Recommended
    }
}
