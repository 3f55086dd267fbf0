namespace taldario.PDFCreator.Conversion.Settings.HotFolder.Enums
{
    /// <summary>
    /// Where a processed file goes: into a target directory, into a subfolder of the hot folder
    /// with a fixed name, or into the recycle bin.
    /// </summary>
    public enum FileMover
    {
        Directory,
        Foldername,
        Recycler,
    }

    public enum FilterOption
    {
        NoFilter,
        WhiteList,
        BlackList,
    }
}
