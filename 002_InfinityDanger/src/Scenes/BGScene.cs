/*
 * Menu background scene, created once on first use of Instance: a rotated textured backdrop, the
 * player ship with its boost particles, a starfield, one light and a look-at camera. Update moves
 * the ship and camera along sine curves of the default timer's total seconds, then runs the base
 * update.
 */
using System;
using Quasar.Scenes;
using Quasar.Global;
using Quasar.Items._2D;
using Quasar.Textures;
using Quasar.Elements;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Elements.Cameras;
using Quasar.Input;
using Microsoft.Xna.Framework.Input;
using InfinityDanger.Logic;
using Quasar.Particles;
using Quasar.Render;

namespace InfinityDanger.Scenes
{
    class BGScene : Scene
    {
        private static BGScene instance;
        public static BGScene Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BGScene();
                }
                return instance;
            }
        }

        private Element ship;
        private Vector3 camPos;

        protected BGScene()
        {
            // The backdrop size is 160 by 90 doubled, giving 320 by 180.
            Vector2 bgsize = new Vector2(160f, 90f);
            bgsize *= 2f;

            Quasar.Items._2D.Rectangle bg = new Quasar.Items._2D.Rectangle(TextureManager.Textures["menuBG"], bgsize);
            Add(bg);
            bg.Transform.Translation = new Vector3(-50f, -25f, -40f);
            // 0.0174532925 is pi over 180, which turns 58.5 degrees into radians.
            bg.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.Up, 58.5f*.0174532925f);            

            ship = ElementLoader.Load("Models/Player/Player");
            Add(ship);

            ParticleSystem blue = ParticleSystem.Load("ShipBoost");
            blue.Transform.Translation = new Vector3(-30f, 0f, 0f);
            // Attached as a child so the boost follows the ship's motion, offset by -30 on X.
            ship.addChild(blue);

            ParticleSystem starfield = ParticleSystem.Load("MenuStarfield");
            Add(starfield);

            Light light = new Light();
            light.Ambient = Vector3.One;
            light.Transform.Translation = new Vector3(-100f, 100f, 0f);
            addLight(light);

            LookAtCamera cam = new LookAtCamera();
            Camera = cam;
            cam.Target = Vector3.Zero;
            
            camPos = new Vector3(70f, 25f, 50f);
            cam.Transform.Translation = camPos;
            // The rotation is set only here, from a look-at matrix toward the origin; Update
            // changes only the translation.
            cam.Transform.Rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateLookAt(camPos, Vector3.Zero, Vector3.Up));

            Add(cam);
        }

        public override void Update()
        {
            float seconds = Timer.DefaultTimer.CurrentTotalTimeSeconds;

            // The slow factor drives a Z sway of ±9 around 10 plus the roll; the fast one drives a
            // Y bob of ±2 around 5 plus the pitch, with each tilt scaled by 0.1.
            float oFac = (float)Math.Sin(seconds * .5f);
            float rFac = (float)Math.Sin(seconds);

            float oZ = oFac * 9f;
            float oY = rFac * 2f;

            ship.Transform.Translation = new Vector3(0f, oY + 5f, oZ + 10f);
            ship.Transform.Rotation = Quaternion.CreateFromYawPitchRoll(0, -rFac*.1f, -oFac * .1f);
            
            // The camera rises and falls by up to 6 on Y around camPos, at the same half speed as
            // the ship's Z sway.
            Camera.Transform.Translation = camPos + new Vector3(0f, (float)Math.Sin(Timer.DefaultTimer.CurrentTotalTimeSeconds*.5f)*6f, 0f);
            base.Update();
        }
    }
}
