namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Constants
{
    public static class Command
    {
        public enum ECommand
        {
            /// <summary>
            /// Member names are lowercase and short, matching the command names typed in the console.
            /// </summary>
            cls,
            fontsize,
            help,
            r,
            rp
        }
    }
}
