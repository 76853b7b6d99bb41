/*
 * Base for an optional configuration part: Exists records whether the part is present, raises a
 * change notification only on a real change, and then calls the OnExistsChanged hook that
 * subclasses override.
 */
using System;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public abstract class ValidationChildModelBase : ValidationWithChildrenModelBase, IModelView
    {
        public Guid ID { get; set; }

        private bool _exists = false;

        public bool Exists
        {
            get
            {
                return _exists;
            }
            set
            {
                if (_exists != value)
                {
                    _exists = value;
                    NotifyOfPropertyChange(() => Exists);
                    OnExistsChanged();
                }
            }
        }

        protected virtual void OnExistsChanged()
        {
        }
    }
}
