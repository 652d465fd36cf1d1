/*
 * Follows the player with a camera that eases both its eye point and its look-at point toward
 * targets taken from the player's position, and shakes when something dies. The constructor
 * subscribes to the player death, boss death and core child-death events, and each handler raises
 * the shared tremble strength. Each frame, DoUpdate rebuilds the look-at matrix, adds and decays
 * the shake, and then calls the base update.
 */
using Quasar.Elements;
using m = Microsoft.Xna.Framework;
using Quasar.Global;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;

namespace InfinityDanger.Items.Game
{
    class GameCamera : Camera
    {
        Stage stage;
        float tremble = 0;
        long bossDeathTime = -10000;

        public GameCamera(Stage stage)
        {
            this.stage = stage;

            stage.Player.OnDeath += new Player.PlayerDeathHandler(OnDeath);
            stage.Boss.OnDie += new Logic.Boss.Boss.BossHandler(Boss_OnDeath);
            

            stage.Boss.Core.OnChildDeath += new Core.AttachableDeathHandler(Core_OnChildDeath);
            // widen is 1 on a 16:9 display and above 1 on narrower ones (4:3 gives 1.333), so the
            // field of view opens up there; the next step pulls it back toward 1.
            float widen = (16.0f / 9.0f) / Engine.AspectRatio;
            widen = GameMath.Interpolate(widen, 1.0f, 0.5f);
            projection = m.Matrix.CreatePerspectiveFieldOfView(m.MathHelper.PiOver4 * widen, Engine.AspectRatio,
                                    0.1f, 10000.0f);
        }

        void Core_OnChildDeath(Attachable piece, bool isSibling)
        {
            if (!isSibling)
            {
                tremble = 0.4f;
            }
        }

        void Boss_OnDeath(Logic.Boss.Boss boss)
        {
            tremble = 1.0f;
            bossDeathTime = stage.Timer.TotalTime;
        }

        void OnDeath(Player player, Player.DeathReason reason)
        {
            tremble = 1.0f;
        }

        m.Vector3 cameraPos;
        m.Vector3 targetPos;


        protected override void DoUpdate()
        {
            
            var playerPos = stage.Player.WorldPosition;            
            
            m.Vector3 cPos = playerPos;
            cPos.Z = -playerPos.Z * 0.2f;
            cPos.X = -playerPos.X * 0.1f;

            // A zero vector marks the first frame, so the eye snaps to its target instead of
            // gliding in from the origin; after that it keeps 96.5% of its old position each
            // frame.
            if (cameraPos == m.Vector3.Zero)
                cameraPos = cPos;
            else
                cameraPos = m.Vector3.Lerp(cPos, cameraPos, 0.965f);



            cPos.X = playerPos.X * 0.2f;
            cPos.Z = playerPos.Z * 0.3f;

                // While the boss is appearing, the look-at point tracks a quarter of the core's
                // position instead of the player.
                if (stage.Boss.State == Boss.BossState.Appearing)
                {
                    cPos = stage.Boss.Core.WorldPosition * 0.25f;
                }
            

            if (targetPos == m.Vector3.Zero)
                targetPos = cPos;
            else
                targetPos = m.Vector3.Lerp(cPos, targetPos, 0.96f);

            cameraTransform.Matrix = m.Matrix.CreateLookAt(
                cameraPos + new m.Vector3(0, 800, 150), 
                targetPos + new m.Vector3(0, 0, 0), 
                m.Vector3.Forward);



            // After a boss death, the shake is held at 1 for the first 1250 timer units and at 8
            // until 2000. bossDeathTime starts at -10000 so that these windows lie well in the
            // past before any boss death.
            if (stage.Timer.TimeSince(bossDeathTime) <= 1250)
            {
                tremble = 1.0f;
            }
            else
                if (stage.Timer.TimeSince(bossDeathTime) <= 2000)
                {
                    tremble = 8.0f;
                }

            // Damping toward 0 fades the shake over frames, and below 0.1 no offset is added. Each
            // axis is offset by a random amount scaled by tremble times 20.
            tremble = GameMath.Damping(tremble, 0.0f, 0.95f);
            if (tremble > 0.1f)
                cameraTransform.Translation += (new m.Vector3(0.5f, 0.5f, 0.5f) - GameMath.RandomVector3()) * tremble * 20;

            

            base.DoUpdate();
        }
    }
}
