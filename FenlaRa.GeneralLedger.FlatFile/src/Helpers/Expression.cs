/*
 * Runs a C# method body taken from cell configuration. The body is wrapped in a DynamicClass,
 * compiled in memory with CSharpCodeProvider and invoked with the cell's context. Compiled types
 * are cached by their full generated source, so each distinct snippet compiles once per process.
 * Row calls this when a cell has IsExpressionUsed, and the snippet must return a string.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.FlatFile.Helpers
{
    public static class Expression
    {
        /// <summary>
        /// The cache is keyed by the whole generated source and is static, so it is shared by all
        /// callers and never evicted.
        /// </summary>
        private static readonly Dictionary<string, Type> ExpressionCache = new Dictionary<string, Type>();
        public static object Execute(string expressionInsert, GeneralledgerObjectType objType,
            object cellValue,
            FlatFileArgsBase flatFileArgs, bool isDebit, GeneralLedgerObjectBase transferObject, object obj = null)
        {
            using (CSharpCodeProvider codeProvider = new CSharpCodeProvider())
            {
                string sourceCode = Build(expressionInsert);
                
                Type type;

                if (ExpressionCache.ContainsKey(sourceCode))
                {
                    type = ExpressionCache[sourceCode];
                }
                else
                {
                    var cp = new System.CodeDom.Compiler.CompilerParameters
                    {
                        GenerateInMemory = true,
                        GenerateExecutable = false
                    };

                    // Only these two assemblies are referenced, the one holding the ledger object
                    // types and the one holding Math, so a snippet can use only types from them.
                    var assemblies = new[]
                    {
                        typeof(GeneralledgerObjectType).Assembly.Location,
                        typeof(Math).Assembly.Location
                    };
                    cp.ReferencedAssemblies.AddRange(assemblies);

                    // A snippet that fails to compile makes reading CompiledAssembly throw. The
                    // failure is never cached, so it recurs on every call, and a calling command's
                    // catch turns it into a failed item.
                    var cr = codeProvider.CompileAssemblyFromSource(cp, sourceCode);

                    type = cr.CompiledAssembly.GetType("DynamicClass");

                    ExpressionCache.Add(sourceCode, type);
                }
                
                var instance = Activator.CreateInstance(type);

                // The argument order must match the generated Execute signature: type, cellValue,
                // isDebit, parameters, transferObject, obj. The string result comes back as an
                // object.
                return type.GetMethod("Execute").Invoke(instance,
                    new[] { objType, cellValue, isDebit, flatFileArgs, transferObject, obj });
            }
        }

        /// <summary>
        /// The doubled braces are string.Format escapes for literal braces. The snippet is passed
        /// as an argument, so braces inside it need no escaping.
        /// </summary>
        private static string Build(string expressionInsert)
        {
            return string.Format(
                @" using System;
                                              using FenlaRa.GeneralLedger.Objects;
                                              using FenlaRa.GeneralLedger.Objects.Args;
                                              using FenlaRa.GeneralLedger.Objects.BaseClasses;
 
                                              public class DynamicClass 
                                              {{
                                                  public string Execute(FenlaRa.GeneralLedger.Objects.Enumerations.GeneralledgerObjectType type, 
                                                                        object cellValue, 
                                                                        bool isDebit, 
                                                                        FlatFileArgsBase parameters, 
                                                                        GeneralLedgerObjectBase transferObject, 
                                                                        object obj) 
                                                  {{
                                                      {0} 
                                                  }}
                                              }}",
                expressionInsert);
        }
    }
}
