/*
 * Input file states in declared order: not analysed, in progress, succeeded, failed, fully
 * defined.
 */
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
	public enum inputFileStatus
	{
		NotAnalysed,
		AnalysisInProgress,
		AnalysedOk,
		AnalysedFailed,
		FullyDefined
	}
}
