// Stand-in for the framework's object factory interface used by pools.
namespace Quasar.GameUtils.Logic
{
    /// <summary>
    /// Makes new objects for a <see cref="CustomPool{T}"/>.
    /// </summary>
    public interface ICreator<T>
    {
        /// <summary>
        /// Makes a new object.
        /// </summary>
        T Create();
    }
}
