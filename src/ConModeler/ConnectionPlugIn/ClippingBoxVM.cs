/*
 * Exposes a clipping box's name and reverse flag for binding, writing each change to the wrapped
 * object inside an undo/redo transaction when the resolved service supports transactions;
 * unchanged values are ignored.
 */
using System;
using SyneLin.Common;
using SyneLin.Common.UndoRedo;
using SyneLin.WsBase;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class ClippingBoxVM : DiViewModel<ClippingBoxWr>
	{
		public ClippingBoxVM(IUnityContainer container) : base(container)
		{
		}
		
		public string Name
		{
			get => Wrapper.Name;
			set
			{
				if (Wrapper.Name == value)
				{
					return;
				}
				// If the service is missing or not transactional, the edit is still applied and
				// committed, only without a transaction.
				var urService = Container.Resolve<IUrService>() as ITransactionalUrService;
				Guid? transactionId = urService?.BeginTransaction("Clipping box: Edit name");
				Wrapper.Name = value;
				Wrapper.Commit();
				OnPropertyChanged(nameof(Wrapper.Name));
				if (urService == null || transactionId == null)
				{
					return;
				}
				urService.CommitTransaction(transactionId.Value);
			}
		}

		public bool Reverse
		{
			get => Wrapper.Reverse;
			set
			{
				if (Wrapper.Reverse == value)
				{
					return;
				}

				var urService = Container.Resolve<IUrService>() as ITransactionalUrService;
				Guid? transactionId = urService?.BeginTransaction("Clipping box: Reverse");
				Wrapper.Reverse = value;

				// Reversing also swaps Front and Back in the same transaction, so Front 2 and Back
				// 5 become Front 5 and Back 2.
				double back = Wrapper.Front;
				Wrapper.Front = Wrapper.Back;
				Wrapper.Back = back;
				Wrapper.Commit();
				OnPropertyChanged(nameof(Wrapper.Reverse));
				if (urService == null || transactionId == null)
				{
					return;
				}
				urService.CommitTransaction(transactionId.Value);
			}
		}
	}
}
