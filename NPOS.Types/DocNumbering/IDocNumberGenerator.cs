/*
 * Declares a generator that loads a numbering scheme by name or by id, exposes the loaded scheme's
 * name and id, and produces document numbers. It also lists schemes, either all of them or those
 * for one menu name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.DocNumberingScheme.DocNumberingCollections;
using NPOS.Types.DocNumberingScheme;

namespace NPOS.Types.DocNumbering
{
    /// <summary>
    /// Implemented by DocNumberGenerator.
    /// </summary>
    public interface IDocNumberGenerator
    {
        void LoadScheme(string schemeName);
        void LoadScheme(int schemeId);
        /// <summary>
        /// The generate overloads differ in how the document row is found: by a pseudo number here,
        /// and by an id column and value in the others.
        /// </summary>
        string GenerateNextNumber(string docTableName, string docNoColumnName, DateTime docDate, string pseudoNumber);
        string GenerateNextNumber(string docTableName, string docNoColumnName, string idColumnName, DateTime docDate, int idValue);
        /// <summary>
        /// Adds a sequence column name to the id-based overload.
        /// </summary>
        string GenerateNextNumber(string docTableName, string docNoColumnName, string idColumnName, DateTime docDate, int idValue, string seqColName);
        string GeneratePseudoNumber();
        DocNumberingSchemesDataTable GetDocSchemes();
        DocNumberingSchemesDataTable GetDocSchemes(string menuName);
        string SchemeName { get; }
        int SchemeId { get; }
    }
}
