using GemBox.Spreadsheet;
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.Excel;

/// <summary>
/// Some basic utilities for saving a datatable to an excel file.
/// </summary>
public sealed class ExcelUtils
{
    /// <summary>
    /// Creates a new class with pre-initialized properties.
    /// </summary>
    public ExcelUtils()
    {
        Initialize();
    }

    private static string _licenseCode;
    /// <summary>
    /// Saves a <i>datatable</i> to a file.
    /// </summary>
    /// <param name="worksheetName">The name of the worksheet.</param>
    /// <param name="table">The data table to store.</param>
    /// <param name="fileName">The file name (xlsx).</param>
    public void SaveToFile( string worksheetName, DataTable table, string fileName )
    {
        SpreadsheetInfo.SetLicense( _licenseCode );

        var ef = new ExcelFile();

        ef.Worksheets.Add( worksheetName );
        ef.Worksheets[0].InsertDataTable( table, new InsertDataTableOptions( 0, 0 ) { ColumnHeaders = true } );

        var lastCol = Convert.ToInt32( ef.Worksheets[0].CalculateMaxUsedColumns() );

        for ( var i = 0; i <= lastCol - 1; i++ )
        {
            ef.Worksheets[0].Columns[i].AutoFit();
            ef.Worksheets[0].Rows[0].Cells[i].Style.Borders.SetBorders( MultipleBorders.Bottom, SpreadsheetColor.FromArgb( 0, 0, 0 ), LineStyle.Medium );
        }

        ef.Save( fileName );
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    private static void Initialize()
    {
        _licenseCode = "GEMBOX-LICENSE-KEY-PLACEHOLDER";
    }

    /// <summary>
    /// Loads a <i>datatable</i> from a file.
    /// </summary>
    /// <param name="fileName">The file name (xlsx).</param>
    public DataTable ReadFromFile( string fileName )
    {
        SpreadsheetInfo.SetLicense( _licenseCode );

        var ef = ExcelFile.Load( fileName );
        return ef.Worksheets[0].CreateDataTable( new CreateDataTableOptions
                                                 {
                                                     ColumnHeaders = true,
                                                     Resolution = ColumnTypeResolution.AutoPreferStringHandleEmptyAsEmptyString
                                                 } );
    }
}
