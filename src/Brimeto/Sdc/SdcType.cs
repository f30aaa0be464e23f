namespace Brimeto.Sdc
{
    /// <summary>
    /// Tipi numerici per i componenti SDC.
    /// </summary>
    public enum SdcType : long
    {
        /// <summary>
        /// This number is an identifier and is not a count.
        /// </summary>
        Classifier = 2000
    }

    /// <summary>
    /// Tipi di classificazione outdoor.
    /// </summary>
    public enum sdcClassificationOutdoorType : long
    {
        /// <summary>
        /// The native side receives these numbers unchanged, so they must not be renumbered.
        /// </summary>
        Residue = 0,
        Ground = 1,
        Building = 2,
        Poles = 3,
        Vegetations = 4,
        PowerLines = 5
    }

    /// <summary>
    /// Tipi di classificazione indoor.
    /// </summary>
    public enum sdcClassificationIndoorType : long
    {
        /// <summary>
        /// Residue is 0 here as in the other enums. The same number means different classes per
        /// classifier.
        /// </summary>
        Residue = 0,
        Floor = 1,
        Wall = 2,
        Duckboard = 3,
        Ceiling = 4
    }

    /// <summary>
    /// Tipi di classificazione tunnel.
    /// </summary>
    public enum sdcClassificationTunnelType : long
    {
        Residue = 0,
        TunnelShell = 1,
        Ground = 2
    }
}
