/*
 * Collects the choices for one data export: target file, delimiter, whether scores go with the
 * input data, whether examinee names are included, form type and a from–to date window.
 */
using System;
using System.Windows;
using Dravitec.Helpers;

namespace Dravitec.Models
{
    public class ExportDataOptionsModel
    {
        public string FilePathAndName { get; set; }
        public eExportFieldDelimiter FieldDelimiter { get; set; }
        public eExportDataOptions DataOptions { get; set; }
        public bool IncludeExamineeName { get; set; }
        public FormValidationHelper.eFormType FormType { get; set; }
        public DateTime FormFromDate { get; set; }
        public DateTime FormToDate { get; set; }
    }

    /// <summary>
    /// An unset FieldDelimiter or DataOptions defaults to its 0 member, which is Comma or
    /// InputData.
    /// </summary>
    public enum eExportFieldDelimiter
    {
        Comma,
        Semicolon,
        Tab
    }

    public enum eExportDataOptions
    {
        InputData,
        InputDataAndScores
    }
}
