/*
 * Adds a Guid ID and an Exists flag to validating child models, raising a notification only when
 * the flag really changes.
 */
namespace Elronex.AlphaControl.Domain.Models {
	using System;

	public abstract class ValidationChildModelBase : ValidationWithChildrenModelBase, IModelView {

		private bool _exists;

		protected ValidationChildModelBase() {
		}

		public Guid ID { get; set; }

		public bool Exists {
			get { return _exists; }
			set {
				if ( _exists != value ) {
					_exists = value;
					NotifyOfPropertyChange(() => Exists);
					// The hook runs after the notification, so overrides already see the new
					// value.
					OnExistsChanged();
				}
			}
		}

		protected virtual void OnExistsChanged() { }
	}
}
