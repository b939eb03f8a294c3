// Stand-in for Apple's ObjCRuntime bindings: a selector is the name that a method is exported under.
namespace ObjCRuntime;

public class Selector
{
	public Selector (string name) => Name = name;

	public string Name { get; }
}
