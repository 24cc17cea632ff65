namespace ObnoRel
{
    /// <summary>
    /// A record the data server stores; the ID is given by the server when the record is created.
    /// </summary>
    public interface IDWDataRecord
    {
        long ID { get; set; }
    }
}
