namespace ObnoRel
{
    /// <summary>
    /// A query for IDWDataRecords; Top limits the rows returned (0: no limit).
    /// </summary>
    public interface IDWDataRecordFilter
    {
        int Top { get; set; }
    }
}
