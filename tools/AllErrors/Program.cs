// Lists every compile error of a project's files with -p:All=true, the errors inside method bodies included,
// which csc holds back while any declaration error remains. Usage: dotnet run --project tools/AllErrors -- PROJECT.csproj
using System.Diagnostics;
using System.Text.Json;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

string project = Path.GetFullPath(args[0]);
string obj = Path.Combine(Path.GetTempPath(), "allerrors", Path.GetFileNameWithoutExtension(project)) + "/";
var msbuild = new ProcessStartInfo("dotnet", $"msbuild \"{project}\" -nologo -p:All=true -p:SkipCompilerExecution=true " +
    $"-p:ProvideCommandLineArgs=true -p:BuildProjectReferences=false -p:IntermediateOutputPath={obj} " +
    "-t:ResolveReferences;CoreCompile -getItem:CscCommandLineArgs") { RedirectStandardOutput = true };
string output = Process.Start(msbuild)!.StandardOutput.ReadToEnd();
string[] cscArgs = JsonDocument.Parse(output.Substring(output.IndexOf('{'))).RootElement.GetProperty("Items")
    .GetProperty("CscCommandLineArgs").EnumerateArray().Select(item => item.GetProperty("Identity").GetString()!).ToArray();

var parsed = CSharpCommandLineParser.Default.Parse(cscArgs, Path.GetDirectoryName(project), null);
var trees = parsed.SourceFiles.Select(file => CSharpSyntaxTree.ParseText(File.ReadAllText(file.Path), parsed.ParseOptions, file.Path));
var references = parsed.MetadataReferences.Select(reference => MetadataReference.CreateFromFile(reference.Reference));
var compilation = CSharpCompilation.Create("AllErrors", trees, references, parsed.CompilationOptions);
foreach (var error in compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error)
    .OrderBy(d => d.Location.SourceTree?.FilePath).ThenBy(d => d.Location.SourceSpan.Start))
{
    Console.WriteLine(error);
}
