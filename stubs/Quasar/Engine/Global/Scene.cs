// Stand-in for the engine's scene: elements, lights and a camera updated together.
using System;
using System.Collections.Generic;
using Quasar.Elements;

namespace Quasar.Global
{
    /// <summary>
    /// Draws nothing. Whoever runs the scene skips it while <see cref="Enabled"/> is false.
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
        public Camera Camera
        {
            get { return camera; }
            set { camera = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion

        #region Methods
        public void Add(Element element)
        {
            root.addChild(element);
        }

        public void addLight(Light light)
        {
            lights.Add(light);
        }

        public virtual void Update()
        {
            root.Update();
        }

        public virtual void Render()
        {
            root.Render();
        }

        /// <summary>Disposes the scene's elements.</summary>
        public virtual void Dispose()
        {
            root.Dispose();
        }
        #endregion
    }
}
