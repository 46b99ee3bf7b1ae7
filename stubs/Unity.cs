// A stand-in for the parts of the Unity Editor API that this code calls, so that it builds and runs
// without the Editor. It is not Unity: it holds only the members that the callback and the example use.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using UnityEditor.Rendering;
using UnityEngine;

namespace UnityEngine
{
    public class Shader
    {
    }
}

namespace UnityEngine.Rendering
{
    public struct ShaderKeyword
    {
        public ShaderKeyword(string keywordName)
        {
            name = keywordName;
        }

        public string name { get; }
    }

    // The set is replaced, never changed, on each Enable and Disable, so a copy of the struct is a
    // separate value, as it is in Unity.
    public struct ShaderKeywordSet
    {
        private ImmutableSortedSet<string> _keywords;

        private ImmutableSortedSet<string> Keywords => _keywords ?? ImmutableSortedSet<string>.Empty;

        public bool IsEnabled(ShaderKeyword keyword) => Keywords.Contains(keyword.name);

        public void Enable(ShaderKeyword keyword) => _keywords = Keywords.Add(keyword.name);

        public void Disable(ShaderKeyword keyword) => _keywords = Keywords.Remove(keyword.name);

        public ShaderKeyword[] GetShaderKeywords() => Keywords.Select(name => new ShaderKeyword(name)).ToArray();
    }
}

namespace UnityEditor
{
    public enum BuildTarget
    {
        StandaloneWindows,
        StandaloneWindows64,
        StandaloneLinux64,
        Android,
    }

    public static class EditorUserBuildSettings
    {
        public static BuildTarget activeBuildTarget { get; set; }
    }
}

namespace UnityEditor.Rendering
{
    public struct ShaderSnippetData
    {
    }

    public struct ShaderCompilerData
    {
        public UnityEngine.Rendering.ShaderKeywordSet shaderKeywordSet;
    }
}

namespace UnityEditor.Build
{
    public interface IPreprocessShaders
    {
        int callbackOrder { get; }

        void OnProcessShader(Shader shader, ShaderSnippetData snippet, IList<ShaderCompilerData> data);
    }
}
