/*
 * Reads a binary Excel workbook from a stream into a DataSet with one string-typed DataTable per
 * visible worksheet. The stream constructor does all the work: it opens the compound file
 * container, finds the Workbook stream and reads the globals with ReadWorkbookGlobals. It then
 * fills each sheet's table with ReadWorksheet and drops every parsing object, keeping only
 * WorkbookData. The file-name constructor only stores a path. The Read methods open a file and
 * return a new, fully read instance, or null on any failure. A small exception type is declared
 * alongside.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Perfect.Utils.ExcelDataReader
{
    using Perfect.Utils.ExcelDataReader.Core;

    /// <summary>
    /// Convert *.xls,*.xlsx file to DataSet
    /// </summary>
    public class ExcelDataReader
    {
        #region Class Members

        /// <summary>
        /// Holds one TableInfo per visible sheet, in workbook order, each pairing its sheet record
        /// with the table built from it.
        /// </summary>
        List<TableInfo> m_sheets = new List<TableInfo>();
        Stream m_fileStream;
        WorkbookContainer m_container;
        BiffStreamReader m_reader;
        RecordSet m_globals;
        /// <summary>
        /// Set from the globals BOF. Versions of 0x600 (1536) and above are read as BIFF8 by the
        /// sheet, index and dimension records.
        /// </summary>
        ushort m_version = 0x600;
        /// <summary>
        /// Replaced by Unicode when globals reading starts, and then by the workbook's code page if
        /// one is given.
        /// </summary>
        Encoding m_encoding = Encoding.Default;
        DataSet m_workbookData;
        string m_fileName = string.Empty;

        #endregion Class Members

        #region Class ctor

        /// <summary>
        /// Stores the path only. Nothing is read until the instance Read method is called, and that
        /// method returns a separate reader.
        /// </summary>
        public ExcelDataReader(string ExcelFile)
        {
            this.m_fileName = ExcelFile;
        }

        public ExcelDataReader(Stream file)
        {
            this.m_fileStream = file;
            this.m_container = WorkbookContainer.Load(this.m_fileStream);

            EntryFinder mFinder = new EntryFinder(this.m_container);
            DirectoryEntry mWorkbook = mFinder.FindEntry("Workbook");
            // Both spellings of the stream name are tried. A missing stream or a non-stream entry
            // stops construction with an exception.
            if (mWorkbook == null) mWorkbook = mFinder.FindEntry("WORKBOOK");
            if (mWorkbook == null) throw new System.IO.FileNotFoundException("Workbook stream not found!");
            if (mWorkbook.GetEntryKind() != EntryKind.STREAM) throw new System.FormatException("Excel Workbook stream format is error!");
            this.m_reader = new BiffStreamReader(this.m_container, mWorkbook.GetStartSector());

            // The globals must be read first, because the sheet list, the shared strings and the
            // encoding that ReadWorksheet relies on all come from them.
            this.ReadWorkbookGlobals();

            #region Caculate and read all data fromm Excel

            GC.Collect();

            this.m_workbookData = new DataSet();
            for (int i = 0; i < this.m_sheets.Count; i++)
            {
                // A sheet that fails to read is skipped, so table positions in the DataSet shift
                // whenever an earlier sheet is dropped.
                if (this.ReadWorksheet(this.m_sheets[i]))
                    this.m_workbookData.Tables.Add(this.m_sheets[i].GetTable());
            }

            // Once every table is built, the parsing state is released, so the instance keeps only
            // the DataSet and file name.
            this.m_globals.SetSst(null);

            this.m_globals = null;
            this.m_sheets = null;
            this.m_reader = null;
            this.m_container = null;

            GC.Collect();

            #endregion
        }


        #endregion Class ctor

        #region class Members

        public string FileName
        {
            get { return this.m_fileName; }
            set { this.m_fileName = value; }
        }

        public DataSet WorkbookData
        {
            get { return this.m_workbookData; }
        }

        #endregion class Members

        #region Class Functions

        private void ReadWorkbookGlobals()
        {
            this.m_globals = new RecordSet();

            // The workbook stream must open with a BOF record of globals type; otherwise the data
            // is treated as corrupt.
            this.m_reader.Seek(0, SeekOrigin.Begin);
            BinaryRecord mRecord = this.m_reader.Read();
            BofRecord mBof = mRecord as BofRecord;

            if (mBof == null || mBof.GetBofType() != BofType.GLOBALS)
                throw new System.IO.InvalidDataException("Excel data is corrupted!");

            this.m_version = mBof.GetVersion();

            #region 读取超级表

            this.m_encoding = Encoding.Unicode;

            bool b97 = (this.m_version >= 1536);
            bool inSst = false;
            while ((mRecord = this.m_reader.Read()) != null)
            {
                switch (mRecord.GetRecordId())
                {
                    case RecordId.INTERFACEHDR:
                        this.m_globals.SetInterfaceHdr((InterfaceHdrRecord)mRecord);
                        break;

                    case RecordId.BOUNDSHEET:
                        BoundSheetRecord mBoundSheet = (BoundSheetRecord)mRecord;
                        // Sheets that are not visible are left out of both sheet lists.
                        if (mBoundSheet.GetVisibility() != SheetVisibility.VISIBLE) continue;
                        mBoundSheet.SetBiff8(b97);
                        // The sheet takes the encoding in force at this point, so a CODEPAGE
                        // record that comes later does not change sheets already listed.
                        mBoundSheet.SetEncoding(this.m_encoding);
                        // The index passed is the count before adding, so each TableInfo matches
                        // its record's position in the globals sheet list.
                        this.m_sheets.Add(new TableInfo(this.m_globals.GetSheets().Count, mBoundSheet));
                        this.m_globals.GetSheets().Add(mBoundSheet);
                        break;

                    case RecordId.MMS:
                        this.m_globals.SetMms(mRecord);
                        break;

                    case RecordId.COUNTRY:
                        this.m_globals.SetCountry(mRecord);
                        break;

                    case RecordId.CODEPAGE:
                        this.m_globals.SetCodePage((CodePageRecord)mRecord);
                        this.m_encoding = Encoding.GetEncoding(this.m_globals.GetCodePage().GetCodePage());
                        break;

                    case RecordId.FONT:
                    case RecordId.FONT_V34:
                        this.m_globals.GetFonts().Add(mRecord);
                        break;

                    case RecordId.FORMAT:
                    case RecordId.FORMAT_V23:
                        this.m_globals.GetFormats().Add(mRecord);
                        break;

                    case RecordId.XF:
                    case RecordId.XF_V2:
                    case RecordId.XF_V3:
                    case RecordId.XF_V4:
                        this.m_globals.GetExtendedFormats().Add(mRecord);
                        break;

                    case RecordId.SST:
                        this.m_globals.SetSst((SstRecord)mRecord);
                        inSst = true;
                        break;

                    case RecordId.CONTINUE:
                        // CONTINUE records are appended to the shared string table only between
                        // SST and EXTSST; elsewhere they are skipped.
                        if (!inSst) continue;
                        ContinueRecord continuePiece = (ContinueRecord)mRecord;
                        this.m_globals.GetSst().Append(continuePiece);
                        break;

                    case RecordId.EXTSST:
                        this.m_globals.SetExtSst(mRecord);
                        inSst = false;
                        break;

                    case RecordId.EOF:
                        // Strings are decoded only here, after every CONTINUE piece has been
                        // appended. Reaching the end of the stream without an EOF leaves them
                        // undecoded.
                        if (this.m_globals.GetSst() != null) this.m_globals.GetSst().ReadStrings();
                        return;
                }
            }

            #endregion

            return;
        }

        private bool ReadWorksheet(TableInfo mSheetEnt)
        {
            this.m_reader.Seek((int)mSheetEnt.GetOffset(), SeekOrigin.Begin);

            BofRecord mRecord = this.m_reader.Read() as BofRecord;
            if (mRecord == null || mRecord.GetBofType() != BofType.WORKSHEET)
                return false;

            // The record right after the BOF must be an IndexRecord, otherwise the sheet is
            // dropped.
            IndexRecord mIndex = this.m_reader.Read() as IndexRecord;

            bool b97 = (this.m_version >= 1536);

            if (mIndex != null)
            {
                mIndex.SetBiff8(b97);	//bIsBIFF8
                DataTable mSheet = new DataTable(mSheetEnt.GetTableName());
                BinaryRecord mTempRecord;
                //Maximum number of columns in a row
                DimensionsRecord mDimensions = null;
                // Scans the records after the INDEX for DIMENSIONS, stopping at the first ROW
                // record.
                do
                {
                    mTempRecord = this.m_reader.Read();
                    if (mTempRecord.GetRecordId() == RecordId.DIMENSIONS)
                    {
                        mDimensions = (DimensionsRecord)mTempRecord;
                        break;
                    }
                }
                while (mTempRecord.GetRecordId() != RecordId.ROW);
                // Without a DIMENSIONS record the table gets 256 columns. Every column is named
                // F1, F2 and so on and typed string, so all cell values below are stored as text.
                int nColumns = 0x100;
                if (mDimensions != null)
                {
                    mDimensions.SetBiff8(b97);
                    nColumns = mDimensions.GetLastColumn();
                    //BIFF worksheets hold at most 256 columns
                    if (nColumns > 0x100) nColumns = 0x100;
                    mSheetEnt.SetDimensions(mDimensions);
                }

                //Create Columns
                for (int i = 0; i < nColumns; i++) mSheet.Columns.Add("F" + (i + 1).ToString(), typeof(String));
                mSheetEnt.SetTable(mSheet);

                //there is some worksheet has not content.
                uint nRows = mIndex.GetLastRow();
                //BIFF worksheets hold at most 65536 rows
                if (nRows > 0x10000) nRows = 0x10000;
                // A sheet whose last row is not past its first still returns true, so its empty,
                // columns-only table is added to the DataSet.
                if (mIndex.GetLastRow() <= mIndex.GetFirstRow()) return true;

                //Read All Rows
                mSheet.BeginLoadData();
                // nRows is one past the last used row, so adding nRows rows lets sheet row numbers
                // index rows directly: a last used row of 10 gives rows 0 to 10, leading empty
                // rows included.
                for (int i = 0; i < nRows; i++) mSheet.Rows.Add(mSheet.NewRow());

                // Each offset from the INDEX record points at a DBCELL record, whose first-cell
                // offset is where that block's records begin.
                uint[] Offsets = mIndex.GetRowOffsets();
                for (int i = 0; i < Offsets.Length; i++)
                {
                    DbCellRecord dbCell = (DbCellRecord)this.m_reader.ReadAt((int)Offsets[i]);
                    RowRecord rowRecord = null;

                    // Steps past any consecutive RowRecord records before reading cells.
                    int rowPos = dbCell.GetFirstCellOffset();
                    do
                    {
                        rowRecord = this.m_reader.ReadAt(rowPos) as RowRecord;
                        if (rowRecord == null) break;
                        rowPos += rowRecord.GetSize();
                    }
                    while (rowRecord != null);

                    // Reads until the next DbCellRecord or an EofRecord; non-cell records and
                    // cells outside the table's columns or rows are skipped.
                    while (true)
                    {
                        //Read record whitch is in this row.
                        BinaryRecord cellRec = this.m_reader.ReadAt(rowPos);
                        rowPos += cellRec.GetSize();

                        if (cellRec is DbCellRecord || cellRec is EofRecord) break;

                        CellRecord cellData = cellRec as CellRecord;
                        if (cellData == null)
                            continue;

                        if (cellData.GetColumn() >= nColumns)
                            continue;

                        if (cellData.GetRow() >= nRows)
                            continue;

                        switch (cellData.GetRecordId())
                        {
                            case RecordId.BLANK_OLD:
                            case RecordId.BLANK:
                                break;

                            case RecordId.INTEGER:
                            case RecordId.INTEGER_OLD:
                                // Numbers are turned into text here. Integer records use the
                                // current culture's ToString, and the other numeric records go
                                // through FormatNumber.
                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = ((IntegerRecord)cellData).GetIntValue().ToString();
                                break;

                            case RecordId.NUMBER:
                            case RecordId.NUMBER_OLD:
                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = FormatNumber(((NumberRecord)cellData).GetNumber());
                                break;

                            case RecordId.RK:
                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = FormatNumber(((RkRecord)cellData).GetRkValue());
                                break;

                            case RecordId.LABEL:
                            case RecordId.LABEL_OLD:
                            case RecordId.RSTRING:
                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = ((LabelRecord)cellData).GetText();
                                break;

                            case RecordId.LABELSST:
                                // The index selects a string from the shared string table read
                                // with the globals.
                                string str = this.m_globals.GetSst().GetString(((LabelSstRecord)cellData).GetIndex());

                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = str;
                                break;

                            case RecordId.MULRK:
                                // One MULRK record carries several RK values, running from its own
                                // column to its last column along the same row.
                                for (ushort j = cellData.GetColumn(); j <= ((MulRkRecord)cellData).GetLastColumn(); j++)
                                    mSheet.Rows[cellData.GetRow()][j] = FormatNumber(((MulRkRecord)cellData).GetRkValue(j));
                                break;

                            case RecordId.FORMULA:
                            case RecordId.FORMULA_OLD:
                                FormulaRecord formula = (FormulaRecord)cellData;
                                formula.SetEncoding(this.m_encoding);	//Encode

                                // A null result becomes empty text and an error code becomes its
                                // ToString. A Double goes through FormatNumber, and any other
                                // value becomes its ToString.
                                object value = formula.GetValue();
                                if (value == null)
                                    value = string.Empty;
                                else if (value is ErrorCode)
                                    value = value.ToString();
                                else if (value is Double)
                                    value = FormatNumber((Double)value);

                                mSheet.Rows[cellData.GetRow()][cellData.GetColumn()] = value.ToString();
                                break;
                        }
                    }
                }
                mSheet.EndLoadData();
            }
            else
                return false;

            return true;
        }

        string FormatNumber(Double value)
        {
            // Whole values print without a fraction in the current culture, so 42.0 gives 42.
            // Other values are rounded to two places with a '.' point, so 3.14159 gives 3.14.
            if (Math.Floor(value) == value)
            {
                double  db = Math.Floor(value);
                return db.ToString();
            }

            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }

        // 读取EXCEL, 直接添加到COMBOBOX中
        public static ExcelDataReader Read(string FileName, ComboBox cboSheet)
        {
            ExcelDataReader dreader = null;

            try
            {
                // The using block closes the file before the reader is returned. The DataSet is
                // already fully built, so the closed stream is not needed afterwards.
                using (FileStream f = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    dreader = new ExcelDataReader(f);

                cboSheet.Items.Clear();
				cboSheet.DisplayMember = "SheetName";

                foreach (DataTable dt in dreader.WorkbookData.Tables)
                    cboSheet.Items.Add(dt);

                // An empty workbook returns null, leaving the combo box cleared. Otherwise the
                // first sheet is selected.
                if (cboSheet.Items.Count == 0)
                    return null;
                else
                    cboSheet.SelectedIndex = 0;

            }
            catch (Exception)
            {
                // Any failure, from opening the file to parsing it, returns null.
                return null;
            }

            return dreader;
        }


        // 读取EXCEL, 返回DATATABLE
        public static ExcelDataReader Read(string FileName)
        {
            ExcelDataReader dreader = null;

            try
            {
                using (FileStream f = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    dreader = new ExcelDataReader(f);
            }
            catch (Exception)
            {
                return null;
            }

            return dreader;
        }

        // 直接通过class的文件构造函数参数，读取EXCEL, 返回DATATABLE
        public ExcelDataReader Read()
        {
            // Builds a new reader from the stored file name, while this instance itself stays
            // without data.
            ExcelDataReader dreader = null;

            try
            {
                using (FileStream f = new FileStream(this.m_fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    dreader = new ExcelDataReader(f);
            }
            catch (Exception)
            {
                return null;
            }

            return dreader;
        }

        #endregion Class Functions
    }
}

namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// An exception type with the three usual constructors and no members of its own.
    /// </summary>
    public class InvalidHeaderException : System.Exception
    {

        public InvalidHeaderException()
        {
        }

        public InvalidHeaderException(string message)
            : base(message)
        {
        }

        public InvalidHeaderException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
