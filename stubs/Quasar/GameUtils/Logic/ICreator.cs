// Stand-in for the framework's object factory interface used by pools.
namespace Quasar.GameUtils.Logic
{
    public interface ICreator<T>
    {
        T Create();
    }
}
