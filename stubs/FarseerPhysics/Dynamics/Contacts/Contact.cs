// Stand-in for FarseerPhysics.Dynamics.Contacts.Contact: a touching pair of fixtures.
namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>
    /// Handed to both fixtures' OnCollision handlers. It lives while the two overlap and remembers
    /// which side's handler has accepted it.
    /// </summary>
    public class Contact
    {
        #region Fields

        internal readonly Fixture FixtureA;
        internal readonly Fixture FixtureB;
        internal bool AcceptedA;
        internal bool AcceptedB;
        internal int Stamp;

        #endregion

        #region Constructors

        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
        }

        #endregion
    }
}
