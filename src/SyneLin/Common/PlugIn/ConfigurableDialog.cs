using SyneLin.Common;
using SyneLin.PlugIn.Framework;
using System;
using System.Collections.Generic;

namespace SyneLin.Common.PlugIn
{
	/// <summary>
	/// configurable plug-in dialog
	/// </summary>
	/// <remarks>
	/// <para>
	/// The class is able to display a plug-in dialog with specific configuration
	/// via service in the separate process
	/// </para>
	/// $id,27
	/// </remarks>
	public abstract class ConfigurableDialog
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected ConfigurableDialog()
		{
		}

		/// <summary>
		/// Setup of main dialog
		/// </summary>
		/// <remarks>
		/// <para>
		/// The method provides meainning to the derived classes to configure
		/// MainDialog
		/// </para>
		/// $id,28
		/// </remarks>
		protected virtual LayoutSetup DialogSetup
		{
			get 
			{ 
				// A new LayoutSetup is built on every read, so ShowDialog can set the header on it
				// without changing later dialogs; the layout id defaults to the concrete class
				// name.
				return new LayoutSetup 
				{ 
					LayoutID = this.GetType().Name
				}; 
			}
		}

		/// <summary>
		/// Service module names
		/// </summary>
		/// <remarks>
		/// <para>
		/// The method must be overriden by derived classes to provide module names
		/// </para>
		/// $id,29
		/// </remarks>
		protected abstract System.Collections.Generic.IEnumerable<string> ServiceModules { get; }

		/// <summary>
		/// Abstract method, that must be overriden 
		/// </summary>
		/// <returns>
		/// list of plug-in reference types
		/// </returns>
		/// <remarks>
		/// <para>
		/// The method must be overriden by derived class to return array of valid Types.
		/// The valid types are defined as classes derived from IPlugIn types from
		/// assemblies defined in RequiredPlugInInfo
		/// </para>
		/// <para>
		/// The method is required in order to enumearte required assemblies as an input
		/// of PlugInManager
		/// </para>
		/// <example>
		/// Sample code:
		/// <code>
		/// //return array of types
		/// return new Type[]
		///	{ 
		///	    typeof(MyConcentrateOnCBeamStubNodePlugIn)
		///	    ,typeof(MyConcentrateOnCBeamStubElementPlugIn) 
		/// };
		/// </code>
		/// </example>
		/// $id,30
		/// </remarks>
		protected abstract System.Type[] PlugInArray { get; }

		/// <summary>
		/// Initialization of service
		/// </summary>
		/// <param name="pipe"></param>
		/// <param name="callback"></param>
		/// <remarks>
		/// <para>
		/// callback should be called with flag whether initialization succeded
		/// </para>
		/// $id,34
		/// </remarks>
		protected virtual void InitializeService(IWsPipe pipe, Action<bool> callback)
		{
			// The default has nothing to prepare and reports success, so the dialog opens right
			// away.
			if (callback != null)
			{
				callback(true);
			}
		}

		/// <summary>
		/// Returns dialog result
		/// </summary>
		/// <param name="b"></param>
		/// <param name="pipe"></param>
		/// <param name="callback"></param>
		/// <remarks>
		/// <para>
		/// The callback should be called with resulting flat
		/// </para>
		/// $id,37
		/// </remarks>
		protected virtual void GoResult(bool b, IWsPipe pipe, Action<bool> callback)
		{
			// The default passes the dialog flag through unchanged; overrides may report a
			// different final result.
			if (callback != null)
			{
				callback(b);
			}
		}

		/// <summary>
		/// Show dialog method
		/// </summary>
		/// <param name="callback">
		/// Callback, where returned flag, whether 
		/// $RESULT was true
		/// </param>
		/// <param name="header">
		/// Optional parameter to change header of layout
		/// </param>
		/// <remarks>
		/// <para>
		/// The method opens service with required services mentioned at $REF:ServiceModules
		/// And the calls the method of initialization $REF:InitializeService$
		/// If the initialization succeeds then the dialog is shown and GoResult method is called.
		/// </para>
		/// <para>
		/// The return value is then passed via call back
		/// </para>
		/// $id,36
		/// </remarks>
		public void ShowDialog(Action<bool> callback, string header = null ) 
		{
			ServiceConfigurable.Open(this.ServiceModules,
				(service) =>
				{
					// A null service means the open failed; the caller still gets false so it is
					// never left waiting.
					if(service != null)
					{
						// The dialog is built only after initialization reports success; on
						// failure the service is closed before false is returned.
						this.InitializeService(service.WsPipe, (bi)=>
						{
							if(bi)
							{
								var setup = this.DialogSetup;
								// A null or empty header keeps the layout's own header.
								if (!String.IsNullOrEmpty(header))
								{
									setup.LayoutHeader = header;
								}
								var md = new MainDialog(service.WsPipe, this.PlugInArray, setup, (b) =>
								{
									// The service stays open until GoResult finishes, so an
									// override can still use the pipe before the final flag is
									// sent.
									this.GoResult(b, service.WsPipe, (bb) =>
									{
										service.CloseService(() =>
										{
											if (callback != null)
											{
												// The caller's callback runs only after the service
												// has closed, and it receives the flag from GoResult
												// rather than the raw dialog result.
												callback(bb);
											}
										});
									});
								}, null);
								md.ShowDialog();
							}
							else 
							{
								// The service is closed here too, so a failed initialization does
								// not leave it running.
								service.CloseService(()=>
								{
									if (callback != null)
									{
										callback(false);
									}
								});
							}
						}
						);//init call back
					} else 
					{
						if(callback != null)
						{
							callback(false);
						}

					}
				});//service call back
		}
	}
}
