/*
 * Declares the editor form's rights modes and the contract a scheme editor offers for checking
 * input and output label names and for closing.
 */
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
  public enum FormRightsMode
  {
    Expert,
    User,
    LogicSim,
    // named by 019 LogicEditor; only a name is known
    SETML,
  }

  public interface ILogicSchemeEditor
  {
    bool InputLabelCanUseInScheme(bool isflex, string labelName, string oldLabelName);

    bool LabelAlreadyExistInScheme(string labelName, LogicalElement excludeElement);

    bool OutputLabelCanUseInScheme(bool isflex, string labelName, string oldLabelName);

    void Close();
  }
}
