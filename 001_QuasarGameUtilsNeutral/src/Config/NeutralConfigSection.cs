/*
 * Keeps the local player's profile name in the Neutral config section and, when applied, signs
 * player one in on the neutral platform under that name, inventing one when none is stored.
 */
using Quasar.GameUtils.Config;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Neutral.Game;
using Quasar.GameUtils.Player;
using Quasar.Global;

namespace Quasar.GameUtils.Neutral.Config
{
    public class NeutralConfigSection : ConfigSection
    {
        private const string NEUTRAL = "Neutral";
        private const string PLAYER_PROFILE = "Player_Profile";

        public NeutralConfigSection()
            : base(NEUTRAL)
        {
            AddItem(ConfigParameter.CreateStringParameter(PLAYER_PROFILE, ""));
        }

        protected override void Gather()
        {
            // Stores player one's name if signed in, otherwise an empty string, which Apply reads
            // as having no profile.
            GetItem<string>(PLAYER_PROFILE).Value = Player.Player.IsSignedIn(PlayerIndex.One) ? Player.Player.GetPlayerName(PlayerIndex.One) : "";
        }

        public override void Apply()
        {
            base.Apply();

            string profileName = GetItem<string>(PLAYER_PROFILE).Value;
            if (profileName.Length > 0)
            {
                // NeutralPlatformInterface.Init must have run first, since Instance is null until
                // then.
                NeutralPlatformInterface.Instance.SignIn(PlayerIndex.One, profileName);
            } else
            {
                string name = "Player" + GameMath.Random.Next(999999);
                GetItem<string>(PLAYER_PROFILE).Value = name;
                NeutralPlatformInterface.Instance.SignIn(PlayerIndex.One, name);
            }
        }
    }
}
