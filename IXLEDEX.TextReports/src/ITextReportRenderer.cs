/*
 * Contract for renderers that take report data as a DataSet and write a text report to a file
 * path.
 */
using System.Data;

namespace IXLEDEX.TextReports
{
  public interface ITextReportRenderer
  {
    void LoadData(DataSet reportData);
    void GenerateReport(string filePath);
  }
}
