/*
 * Pairs an entity with a selection flag for the list adapter. Both round-trip through a Bundle,
 * with the entity's own bundle nested under "Entity".
 */
using Android.OS;

namespace Taltedex.Android.Core.Recycling
{
    internal class AdapterItem<E> where E : BundleableEntity, new()
    {
        internal bool Selected { get; set; }
        internal E Entity { get; private set; }

        /// <summary>
        /// This gives a blank entity that the adapter populates during synchronization, or that
        /// FromBundle replaces.
        /// </summary>
        internal AdapterItem()
        {
            Entity = new E();
        }

        internal AdapterItem(E entity)
        {
            Entity = entity;
        }

        internal Bundle ToBundle()
        {
            Bundle bundle = new();
            bundle.PutBoolean("Selected", Selected);
            bundle.PutBundle("Entity", Entity.ToBundle());
            return bundle;
        }

        internal void FromBundle(Bundle bundle)
        {
            Selected = bundle.GetBoolean("Selected");
            Bundle entityBundle = bundle.GetBundle("Entity");
            // A fresh entity is built and filled instead of reusing the current one, so references
            // held to the previous entity are left unchanged.
            E entity = new();
            entity.FromBundle(entityBundle);
            Entity = entity;
        }
    }
}
