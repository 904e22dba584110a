namespace SyneLin.WsBasicTypes.Data
{
    /// <summary>
    /// Version and licence record of one product or plug-in, filled from the stored settings and
    /// collected into the list of loaded components.
    /// </summary>
    public class VersionData
    {
        public string Product { get; set; }

        public string Version { get; set; }

        public string TrackerMessage { get; set; }

        public string Description { get; set; }

        public string LicenseNumber { get; set; }

        public string Company { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public bool IsActivated { get; set; }
    }
}
