// Stand-in for the engine's scene-graph element: a transform, visibility and child elements.
using System;
using System.Collections.Generic;

namespace Quasar.Global
{
    /// <summary>
    /// Node of a scene. It keeps its transform, visibility and children; updating an element runs
    /// its DoUpdate and then updates its children (hidden ones too). Rendering draws nothing.
    /// </summary>
    public class Element : IDisposable
    {
        #region Fields
        /// <summary>
        /// Local transform of the element.
        /// </summary>
        protected Transform transform = new Transform();
        private readonly List<Element> children = new List<Element>();
        private Element parent;
        private bool visible = true;
        #endregion

        #region Properties
        /// <summary>
        /// Local transform of the element.
        /// </summary>
        public Transform Transform
        {
            get { return transform; }
        }

        /// <summary>
        /// Element this one is a child of, or null.
        /// </summary>
        public Element Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Whether the element (and its children) would be drawn. Hidden elements still update.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a child, taking it from its former parent if it had one.
        /// </summary>
        public void addChild(Element child)
        {
            if (child == null)
                return;
            if (child.parent != null)
                child.parent.removeChild(child);
            children.Add(child);
            child.parent = this;
        }

        /// <summary>
        /// Removes a child; an element that is not a child is ignored.
        /// </summary>
        public void removeChild(Element child)
        {
            if (child != null && children.Remove(child))
                child.parent = null;
        }

        /// <summary>
        /// Runs DoUpdate, then updates the children present at that moment.
        /// </summary>
        public void Update()
        {
            DoUpdate();
            foreach (Element child in children.ToArray())
            {
                if (child.parent == this)
                    child.Update();
            }
        }

        /// <summary>
        /// Per-frame logic of the element; empty here.
        /// </summary>
        protected virtual void DoUpdate()
        {
        }

        /// <summary>
        /// Renders a visible element and its children; nothing is drawn.
        /// </summary>
        public void Render()
        {
            if (!visible)
                return;
            DoRender();
            foreach (Element child in children.ToArray())
                child.Render();
        }

        /// <summary>
        /// Drawing of the element itself; draws nothing.
        /// </summary>
        protected virtual void DoRender()
        {
        }

        /// <summary>
        /// Disposes the children.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (Element child in children.ToArray())
                child.Dispose();
        }
        #endregion
    }
}
