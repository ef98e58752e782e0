// SeVariableEditor.cs imports this namespace; no type of it is used, so it is only declared.
namespace SydaRio.DtmManager.DtmUi.ViewModel.VariableEditor
{
}
