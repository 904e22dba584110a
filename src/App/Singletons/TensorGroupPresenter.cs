/*
 * Builds one composite draw entity for a group of tensors: each TensorVM in the group gets its own
 * TensorPresenter, and that presenter's draw entity becomes a child of the group entity. The setup
 * given to the constructor is passed to every child presenter.
 */
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM;
using SyneLin.DRDesignPresenter.VelsaDex.Presenters;
using CI.DataModel;
using CI.GraphicModel;
using CI.Presenter;
using System.Collections.Generic;
using Color = System.Windows.Media.Color;

namespace App.Singletons
{
    internal class TensorGroupPresenter : IPresenter
    {
        IDRDesignPresenterSetup presenterSetup;
        IModelItem dataElement;

        public TensorGroupPresenter(IDRDesignPresenterSetup setup, TensorGroupVM vm)
        {
            this.SetModelItem(vm);

            presenterSetup = setup;

        }

        #region IPresenter interface
        
        public IModelItem DataElement 
        { 
            get { return dataElement; } 
            set { dataElement = value; } 
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // No associated entities are produced; all drawing comes from PrepareDrawEntity.
            return null;
        }
        public IDrawEntity PrepareDrawEntity()
        {
            IDrawEntity group = new DrawEntity();
            var tensorsVM = this.DataElement as TensorGroupVM;

            foreach (TensorVM x in tensorsVM)
            {
                TensorPresenter presenter = new TensorPresenter(presenterSetup, x);
                // The child entity is nested under the group with no colour argument.
                EntityUtil.AddChild(group, presenter.PrepareDrawEntity(), (Color?)null);
            }
            return group;

        }


        #endregion

    }
}
