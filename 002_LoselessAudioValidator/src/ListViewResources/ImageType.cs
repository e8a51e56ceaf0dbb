namespace ListViewResources
{
    /// <summary>
    /// The picture a row shows for its status.
    /// </summary>
    internal enum ImageType
    {
        Unkonwn,
        ImagePicture,
        WarningGreen,
        ImageForbitError,
        ImageQuestionGreen,
        ImageAlbumDeleteView
    }
}
