// Stand-in for the GUI dialog options: which answers a dialog offers.
namespace Quasar.GUI
{
    /// <summary>
    /// Answers a dialog offers.
    /// </summary>
    public enum DialogOptions
    {
        /// <summary>A single acknowledgement (accept or back).</summary>
        OK,
        /// <summary>Yes with accept, no with back.</summary>
        YesNo
    }
}
