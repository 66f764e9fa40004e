// Namespaces that files import but that hold no type (left over from the code's earlier layout), declared empty so
// that their using directives resolve, and the one name that two imported namespaces both define.
global using TaskEventHandler = RENVALOR.AsyncTaskEvent.TaskEventHandler;

namespace AxShockwaveFlashObjects { }
namespace ShockwaveFlashObjects { }
namespace Flash { }
namespace ControlExample { }
namespace RENVALORAsyncTask { }
namespace DataStructure.Skill { }
namespace DataStructure.MoveCommand { }
namespace MelvoBex.Code { }
namespace MelvoBex.Ctrl { }
namespace MelvoBex.Dialog_class { }
namespace MelvoBex.Dialog._9._2 { }
namespace MelvoBex.Dialog_F.Partner { }
namespace MelvoBex.Editor { }
namespace MelvoBex.Forms { }
namespace MelvoBex.Game.GameEvent { }
namespace MelvoBex.Init { }
namespace MelvoBex.LoadForm { }
namespace MelvoBex.Lunch { }
namespace MelvoBex.MainForm.Min_Panel.EventPanel { }
namespace MelvoBex.Mall.MallFunction { }
namespace MelvoBex.Method.MethodFunction { }
namespace MelvoBex.Operate { }
namespace MelvoBex.Pictures.Bg { }
namespace MelvoBex.Root.CollectionClass { }
namespace MelvoBex.Root.Component { }
namespace MelvoBex.Root.DataEntity.MallTab { }
namespace MelvoBex.Root.DataFunc.MallTab { }
namespace MelvoBex.Root.FuncClass { }
namespace MelvoBex.Root.Linking { }
namespace MelvoBex.Root.Model { }
namespace MelvoBex.Root.PelraZoClass { }
namespace MelvoBex.Root.Play { }
namespace MelvoBex.Root.Root_Own { }
namespace MelvoBex.Root.SQLite { }
namespace MelvoBex.Root.Tag { }
namespace MelvoBex.Root.Web.Httphelper { }
namespace MelvoBex.SceneManger { }
namespace MelvoBex.Sort { }
namespace MelvoBex.Theme_Configure { }
namespace MelvoBex.Tool { }
namespace MelvoBex.UserUC { }
namespace MelvoBex.Widget { }
