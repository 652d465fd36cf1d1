// Stand-in for the engine's scene: elements, lights and a camera updated together.
using System;
using System.Collections.Generic;
using Quasar.Elements;

namespace Quasar.Global
{
    /// <summary>
    /// A set of elements seen through a camera. Updating the scene updates its elements (and
    /// their children); rendering draws nothing. Whoever runs the scene skips it while
    /// <see cref="Enabled"/> is false.
    /// </summary>
    public class Scene : IDisposable
    {
        #region Fields
        private readonly Element root = new Element();
        private readonly List<Light> lights = new List<Light>();
        private Camera camera;
        private bool enabled = true;
        #endregion

        #region Properties
        /// <summary>
        /// Camera the scene is viewed from.
        /// </summary>
        public Camera Camera
        {
            get { return camera; }
            set { camera = value; }
        }

        /// <summary>
        /// Whether the scene is updated and drawn.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an element to the scene.
        /// </summary>
        public void Add(Element element)
        {
            root.addChild(element);
        }

        /// <summary>
        /// Adds a light to the scene.
        /// </summary>
        public void addLight(Light light)
        {
            lights.Add(light);
        }

        /// <summary>
        /// Updates every element of the scene.
        /// </summary>
        public virtual void Update()
        {
            root.Update();
        }

        /// <summary>
        /// Renders the scene; nothing is drawn.
        /// </summary>
        public virtual void Render()
        {
            root.Render();
        }

        /// <summary>
        /// Disposes the scene's elements.
        /// </summary>
        public virtual void Dispose()
        {
            root.Dispose();
        }
        #endregion
    }
}
