namespace SwiftSortCmd { }
namespace SydaVan.SwiftSort.DocProcSys { }
namespace SydaVan.SwiftSort.Commands.Processors { }
