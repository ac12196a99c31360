/*
 * Declares an empty internal Interaction class in the Microsoft.VisualBasic namespace.
 */
namespace Microsoft.VisualBasic
{
    internal class Interaction
    {
    }
}
