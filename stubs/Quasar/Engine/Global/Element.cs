// Stand-in for the engine's scene-graph element: a transform, visibility and child elements.
using System;
using System.Collections.Generic;

namespace Quasar.Global
{
    /// <summary>
    /// Updating runs DoUpdate, then the children (hidden ones too); rendering draws nothing.
    /// </summary>
    public class Element : IDisposable
    {
        #region Fields
        protected Transform transform = new Transform();
        private readonly List<Element> children = new List<Element>();
        private Element parent;
        private bool visible = true;
        #endregion

        #region Properties
        public Transform Transform
        {
            get { return transform; }
        }

        /// <summary>Null when the element has no parent.</summary>
        public Element Parent
        {
            get { return parent; }
        }

        /// <summary>Hides the children too; hidden elements still update.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        #endregion

        #region Methods
        /// <summary>Takes the child from its former parent; null is ignored.</summary>
        public void addChild(Element child)
        {
            if (child == null)
                return;
            if (child.parent != null)
                child.parent.removeChild(child);
            children.Add(child);
            child.parent = this;
        }

        /// <summary>An element that is not a child is ignored.</summary>
        public void removeChild(Element child)
        {
            if (child != null && children.Remove(child))
                child.parent = null;
        }

        /// <summary>Runs DoUpdate, then updates the children present at that moment.</summary>
        public void Update()
        {
            DoUpdate();
            foreach (Element child in children.ToArray())
            {
                if (child.parent == this)
                    child.Update();
            }
        }

        protected virtual void DoUpdate()
        {
        }

        public void Render()
        {
            if (!visible)
                return;
            DoRender();
            foreach (Element child in children.ToArray())
                child.Render();
        }

        protected virtual void DoRender()
        {
        }

        /// <summary>Disposes the children.</summary>
        public virtual void Dispose()
        {
            foreach (Element child in children.ToArray())
                child.Dispose();
        }
        #endregion
    }
}
