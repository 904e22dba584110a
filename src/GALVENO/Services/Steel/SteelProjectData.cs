using CI.DataModel;
using System;
using ProjectData = CI.ProjectData;

namespace GALVENO.Services.Steel
{
    /// <summary>
    /// Implementation of additional steel project data
    /// </summary>
    public class SteelProjectData : ElementBase, ISteelProjectData
    {
        private bool typePreparationOfBucklingLength;

        private ProjectData.IProjectData projectData;

        public SteelProjectData() : base()
        {
            // New objects start in manual buckling-length mode, so data that never sets this
            // property reads as manual.
            TypePreparationOfBucklingLength = true;
        }

        /// <summary>
        /// Gets or sets whether buckling length is prepared manually (true) or automatically (false)
        /// </summary>
        public bool TypePreparationOfBucklingLength
        {
            get => typePreparationOfBucklingLength;
            set
            {
                typePreparationOfBucklingLength = value;
                OnPropertyChanged("TypePreparationOfBucklingLength");
            }
        }

        /// <summary>
        /// Gets or sets the associated project data
        /// </summary>
        public ProjectData.IProjectData ProjectData { get => projectData; set => SetProjectData(value); }

        private void SetProjectData(ProjectData.IProjectData value)
        {
            projectData = value;
            // An empty property name tells listeners that every property may have changed, not
            // only ProjectData.
            OnPropertyChanged(String.Empty);
        }
    }
}
