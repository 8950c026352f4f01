// Stand-in for the HMI runtime: its namespaces that the screen logic names in a using and takes
// no type from. A namespace without types exists only in the compilation that declares it, so
// src/ValroVo.CustomLogic.csproj compiles this file too.
namespace Kernel { }
namespace Kernel.Alarm { }
namespace Kernel.Audit { }
namespace Kernel.BIMB { }
namespace Kernel.Configuration { }
namespace Kernel.Configuration.AppProps { }
namespace Kernel.Configuration.SystemObjects { }
namespace Kernel.Configuration.Devices { }
namespace Kernel.Configuration.Devices.Protocols { }
namespace Kernel.Configuration.Devices.DataPoints { }
namespace Kernel.Configuration.Drawings { }
namespace Kernel.Configuration.Security { }
namespace Kernel.DataLogger { }
namespace Kernel.Historian { }
namespace Kernel.IO { }
namespace Kernel.Logging { }
namespace Kernel.Recipe { }
namespace Kernel.Report { }
namespace Kernel.Trendlog { }
namespace Kernel.Types.Base { }
namespace Kernel.Types.DataTypes { }
namespace Kernel.Types.GraphicTypes { }
namespace Kernel.Types.UnitOfMeasurement { }
