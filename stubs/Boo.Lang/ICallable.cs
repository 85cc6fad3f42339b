// Stand-in for Boo.Lang (the UnityScript runtime), which NuGet does not serve: only what src/ uses.
namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}
