/*
 * Base for services whose InitializeService and UnloadService raise the Initialize and Unload
 * events. They do so through overridable OnInitialize and OnUnload, which skip raising when no
 * handler is attached; overrides that don't call the base raise neither event.
 */
using System;
using Framework.Core.Logger;

namespace Framework.Core.Services {

	public class AbstractService : IService {

		protected ILogger logger = LogManager.Instance.GetLogger();

		public event EventHandler Initialize;
		public event EventHandler Unload;

		public AbstractService() {
		}

		public virtual void InitializeService() {
			OnInitialize(EventArgs.Empty);
		}

		public virtual void UnloadService() {
			OnUnload(EventArgs.Empty);
		}

		protected virtual void OnInitialize(EventArgs e) {
			if (Initialize != null)
				Initialize(this, e);
		}

		protected virtual void OnUnload(EventArgs e) {
			if (Unload != null)
				Unload(this, e);
		}
	}
}
