namespace FrameModeler.DataProviderService.Data
{
    /// <summary>Kind of a haunch on a beam (HaunchData.TypeHaunch).</summary>
    public enum TypeHaunch
    {
    }
}
