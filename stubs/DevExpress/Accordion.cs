// STAND-IN for the DevExpress accordion: a stack of expanders.
using System.Windows.Controls;

namespace DevExpress.Xpf.Accordion;

/// <summary>
/// Shows its AccordionItems one under the other.
/// </summary>
public class AccordionControl : ItemsControl
{
}

/// <summary>
/// A header that opens and closes its content (IsExpanded).
/// </summary>
public class AccordionItem : Expander
{
}
