// Stand-in for the outside programs that the editor (MelvoBex) starts; each is a host program of its own and is not
// rebuilt here. The build makes this one program as OrangeSim.exe and copies it beside the editor under each name:
//   OrangeSim.exe    the game runtime (Menu_F.oldTestGame through ProjectClass.OpenGame_EXE; DownPro copies it into
//                    a downloaded project),
//   OranGirl.exe     the guide character (MelvoBex_F.OrangeGirlInit, with the editor's right, bottom and handle),
//   Achievement.exe  the achievement window (MelvoBex_F.CloseMainForm only ends it),
//   Update2.exe      the self-updater (MelvoBex_F.updateVersion, with the versions to fetch),
//   mtrl.exe         the material store tool (Menu_F.supermarket starts it from Mall\ with seven arguments).
//   hh.exe           the help viewer (Menu_F.showHelpText, with "<editor folder>/ORG.chm::<topic>").
// It prints its name and arguments and ends. On Linux no window message of theirs reaches the editor, and Mono lists
// them as mono-sgen, so the editor could not end one that stayed.
using System;
using System.IO;

static class StandIn
{
    static void Main(string[] args)
    {
        Console.WriteLine(Path.GetFileName(Environment.GetCommandLineArgs()[0]) + " (stand-in) " + string.Join(" ", args));
    }
}
