namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{    
   /// <summary>
   ///  Types of plane deformation result
   /// </summary>
   public enum PlaneDeformationType
   {
      ResultPlane,
      /// <summary>
      /// State after the initial loading stage.
      /// </summary>
      InitialsPlane,
      TotalPlane,
      /// <summary>
      /// Increment without the prestress contribution.
      /// </summary>
      NonPrestressedPlane
   }
}
