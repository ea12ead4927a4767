namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Constants
{
    public static class Command
    {
        public enum ECommand
        {
            /// <summary>
            /// Member names are lowercase and short, apparently typed as console command text.
            /// </summary>
            cls,
            fontsize,
            help,
            r,
            rp
        }
    }
}
