namespace Save
{
    public static class SaveGameManager
    {
        /// <summary>
        /// Read by the game level: the sandbox was started.
        /// </summary>
        public static bool SandboxEnabled;
    }
}
