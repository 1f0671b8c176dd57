namespace IXVEVO.Valvara.AutoOverclockingModule.Enums
{
    /// <summary>
    /// The answers of a dialog or cover in EntireRegion.
    /// </summary>
    public enum ButtonActions
    {
        /// <summary>Go ahead.</summary>
        APPLY,

        /// <summary>Go back, or stop.</summary>
        CANCEL,
    }
}
