// Namespaces of the product's other modules that files of this tree import without using any
// of their types; they are declared here so that those imports resolve.
namespace BIL { }
namespace BillsCollection.DS { }
namespace Midas { }
namespace Mid.BO { }
namespace Mid.BS { }
namespace Deposit { }
namespace Inventory { }
namespace Asset { }
namespace Deposit.DS { }
namespace Share.DS { }
namespace Asset.DS { }
