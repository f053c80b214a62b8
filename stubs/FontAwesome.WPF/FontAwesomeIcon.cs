// Stand-in for FontAwesome.WPF: the icon names the plug-in's create window uses.
namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon { PlusCircle, Exchange }
}
