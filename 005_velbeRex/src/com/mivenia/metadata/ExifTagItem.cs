namespace com.mivenia.metadata
{
    /// <summary>
    /// One tag reported by the exif tool: its group, name and value.
    /// </summary>
    public struct ExifTagItem
    {
        public string Group;
        public string Name;
        public string Value;
    }
}
