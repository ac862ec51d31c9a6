/*
 * Holds format strings whose {0} placeholder is filled in before the word file.
 */
namespace MelsaTra.Client.Components.Shared.Constants
{
    class SharedConstants
    {
        public const string ChooseFileText = "CHOOSE A {0} FILE";
        public const string OrDragDropText = "or Drag and Drop a {0} file here.";
    }
}
