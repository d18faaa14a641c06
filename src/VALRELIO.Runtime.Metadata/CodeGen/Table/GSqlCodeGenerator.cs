/*
 * Builds a combined SQL script for one or more tables and can write it to a .gsql file. For each
 * table, Init creates a GSqlBuilder and, depending on the bits set in GenerateGSqlFlag, appends
 * that builder's fragments into one StringBuilder per statement kind. It then joins the non-empty
 * groups into _scriptBuilder in dependency order, each with a banner comment. The builders are
 * reused and cleared on every call, so an instance holds the state of the last Generate call only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using VALRELIO.Runtime.Common.Logging;
using VALRELIO.Runtime.Metadata.Model.Table;

namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    public class GSqlCodeGenerator : IGSqlCodeGenerator
    {

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<GSqlCodeGenerator>();

        private const string OUTPUT_FILE_EXTENSION = ".gsql";

        private System.Text.StringBuilder _scriptBuilder;
        private System.Text.StringBuilder _dropFKBuilder;
        private System.Text.StringBuilder _dropTableBuilder;
        private System.Text.StringBuilder _createFKBuilder;
        private System.Text.StringBuilder _createPKBuilder;
        private System.Text.StringBuilder _createColumnBuilder;
        private System.Text.StringBuilder _createIndexBuilder;

        /// <summary>
        /// Used only as the initial capacity of the section builders; a StringBuilder grows past it
        /// when needed.
        /// </summary>
        private const int SCRIPT_MAX_LENGTH = 4000;

        public GSqlCodeGenerator()
        {
            _scriptBuilder = new StringBuilder();
            _dropFKBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
            _dropTableBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
            _createFKBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
            _createPKBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
            _createColumnBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
            _createIndexBuilder = new StringBuilder(SCRIPT_MAX_LENGTH);
        }

        #region IGSqlCodeGenerator

        public void Generate(IDataTableInfo table, string filePath, GenerateGSqlFlag flag)
        {
            Generate(new IDataTableInfo[] { table }, filePath, flag);
        }

        /// <summary>
        /// When filePath is null or empty, the script is built but not written. Otherwise ".gsql"
        /// is appended to the path and the file is overwritten as UTF-8.
        /// </summary>
        public void Generate(IEnumerable<IDataTableInfo> tables, string filePath, GenerateGSqlFlag flag)
        {
            string outputStr = Generate(tables, flag);

            //if write to file
            if (!string.IsNullOrEmpty(filePath))
            {
                outputStr = Generate(tables, flag);

                using (StreamWriter sw = GetFileWriter(filePath + OUTPUT_FILE_EXTENSION))
                {
                    sw.Write(outputStr);
                    sw.Flush();
                }// File closed. 
            }

        }

        public string Generate(IDataTableInfo table, GenerateGSqlFlag flag)
        {
            return Generate(new IDataTableInfo[] { table }, flag);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null or empty table sequence. The script it returns
        /// is also left in _scriptBuilder until the next call.
        /// </summary>
        public string Generate(IEnumerable<IDataTableInfo> tables, GenerateGSqlFlag flag)
        {
            Init(tables, flag);

            return GetOutputString();
        }


        #endregion

        private void Init(IEnumerable<IDataTableInfo> tables, GenerateGSqlFlag flag)
        {
            // Count() enumerates the whole sequence, and the foreach below enumerates it again.
            if (tables == null || tables.Count() == 0)
            {
                throw new ArgumentNullException("tables");
            }

            // The builders are fields reused across calls, so they are emptied first; otherwise
            // output from the previous call would be included.
            _scriptBuilder.Remove(0, _scriptBuilder.Length);


            _dropFKBuilder.Remove(0, _dropFKBuilder.Length);
            _dropTableBuilder.Remove(0, _dropTableBuilder.Length);
            _createFKBuilder.Remove(0, _createFKBuilder.Length);
            _createPKBuilder.Remove(0, _createPKBuilder.Length);
            _createColumnBuilder.Remove(0, _createColumnBuilder.Length);
            _createIndexBuilder.Remove(0, _createIndexBuilder.Length);

            foreach (IDataTableInfo table in tables)
            {
                IGSqlBuiler util = new GSqlBuilder(table);

                if ((flag & GenerateGSqlFlag.Drop) == GenerateGSqlFlag.Drop)
                {
                    _dropFKBuilder.Append(util.DropFK());
                    _dropTableBuilder.Append(util.DropTable());
                }

                if ((flag & GenerateGSqlFlag.PrimaryKey) == GenerateGSqlFlag.PrimaryKey)
                {
                    _createPKBuilder.Append(util.CreatePK());
                }
                // Columns output is taken only when PrimaryKey is not set, since the primary key
                // section already creates the table. With both flags set, each table is therefore
                // created only once.
                if ((flag & GenerateGSqlFlag.Columns) == GenerateGSqlFlag.Columns
                    && ((flag & GenerateGSqlFlag.PrimaryKey) != GenerateGSqlFlag.PrimaryKey))
                {

                    _createColumnBuilder.Append(util.CreateColumn());
                }

                if ((flag & GenerateGSqlFlag.Index) == GenerateGSqlFlag.Index)
                {
                    _createIndexBuilder.Append(util.CreateIndex());
                }

                if ((flag & GenerateGSqlFlag.ForeignKey) == GenerateGSqlFlag.ForeignKey)
                {
                    _createFKBuilder.Append(util.CreateFK());
                }
            }

            // Each kind of statement is grouped across all tables before the next group starts.
            // Example: for tables A and B with the Drop and ForeignKey bits set, the output is
            // dropFK(A) dropFK(B), then drop(A) drop(B), then createFK(A) createFK(B). Foreign
            // keys are therefore removed before any table they reference is dropped, and created
            // only after every table exists.
            if (_dropFKBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Drop ForeignKeys"));
                _scriptBuilder.Append(_dropFKBuilder.ToString());
            }

            if (_dropTableBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Drop Tables and Indexs"));
                _scriptBuilder.Append(_dropTableBuilder.ToString());
            }

            if (_createPKBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Create Table and primaryKeys"));
                _scriptBuilder.Append(_createPKBuilder.ToString());
            }

            if (_createColumnBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Create Table"));
                _scriptBuilder.Append(_createColumnBuilder.ToString());
            }

            if (_createIndexBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Create Indexs"));
                _scriptBuilder.Append(_createIndexBuilder.ToString());
            }

            if (_createFKBuilder.Length > 0)
            {
                _scriptBuilder.Append(GetRemark("Create ForeignKeys"));
                _scriptBuilder.Append(_createFKBuilder.ToString());
            }


        }

        /// <summary>
        /// When the file does not exist yet, the missing parent folder is created. Only
        /// Path.DirectorySeparatorChar is looked for, and an index of 0 or less means there is no
        /// folder part to create.
        /// </summary>
        private StreamWriter GetFileWriter(string filePath)
        {
            if (!File.Exists(filePath))
            {
                int separatorIndex = filePath.LastIndexOf(Path.DirectorySeparatorChar);
                if (separatorIndex > 0)
                {
                    string dir = filePath.Substring(0, separatorIndex);
                    DirectoryInfo dirInfo = new DirectoryInfo(dir);
                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                }
            }

            // The false argument overwrites the file instead of appending, and Encoding.UTF8
            // writes a byte order mark at the start.
            return new StreamWriter(filePath, false, Encoding.UTF8);
        }

        /// <summary>
        /// Writes whatever _scriptBuilder holds, so it reflects the most recent Generate or Init
        /// call.
        /// </summary>
        private void WriteFile(string filePath)
        {
            using (StreamWriter sw = GetFileWriter(filePath + OUTPUT_FILE_EXTENSION))
            {
                sw.Write(_scriptBuilder.ToString());
                sw.Flush();
            }// File closed. 
        }



        private string GetOutputString()
        {
            return _scriptBuilder.ToString();
        }

        private String GetRemark(String str)
        {
            String remark = @"/*--------------------------------------" + System.Environment.NewLine
            + System.Environment.NewLine
            + @"************{0}***********" + System.Environment.NewLine + System.Environment.NewLine
            + @"--------------------------------------*/"
            + System.Environment.NewLine;

            return String.Format(remark, str);
        }


    }
}
