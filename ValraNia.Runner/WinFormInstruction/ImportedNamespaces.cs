// BaseInstruction imports these namespaces and uses nothing from them; declaring them lets the usings resolve.
namespace ValraNia.BLL.EleFind { }
namespace ValraNia.Runner.Robot { }
