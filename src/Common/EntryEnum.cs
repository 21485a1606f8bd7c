namespace Common
{
    /// The action a caller asks of a post: the code names each action in several spellings,
    /// so every spelling of one action carries that action's value.
    public enum EntryEnum
    {
        New = 1, Insert = 1, INSERT = 1, insert = 1, Add = 1, AddNew = 1, Added = 1, Create = 1,
        INSERTION = 1, InsertAsNew = 1, entryAdd = 1, InsertMode = 1, Save = 1, pageload = 1,

        Modify = 2, Edit = 2, Update = 2, UPDATE = 2, update = 2, MODIFICATION = 2, entryEdit = 2,
        ModifyMode = 2, pageEntry = 2,

        Delete = 3, DELETE = 3, delete = 3, DELETION = 3, Remove = 3, entryDelete = 3, DeleteMode = 3,
        Cancel = 3,

        Autoentry = 4
    }
}
