using System;

namespace ObnoRel
{
    /// <summary>
    /// What a data server user may do. Stored by name in the server settings.
    /// </summary>
    [Flags]
    public enum UserPermissions
    {
        Read = 1,
        Write = 2
    }
}
