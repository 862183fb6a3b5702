// Stand-in for ReSharper 5's code cleanup API.
namespace JetBrains.ReSharper.Feature.Services.CodeCleanup
{
	using System;
	using System.Collections.Generic;

	using JetBrains.ReSharper.Psi;

	public interface ICodeCleanupModule
	{
		ICollection<CodeCleanupOptionDescriptor> Descriptors { get; }
		void SetDefaultSetting(CodeCleanupProfile profile, CodeCleanup.DefaultProfileType profileType);
		bool IsAvailable(IPsiSourceFile sourceFile);
		void Process(IPsiSourceFile sourceFile, CodeCleanupProfile profile);
	}

	public sealed class CodeCleanupModuleAttribute : Attribute
	{
		public Type[] ModulesBefore { get; set; }
	}

	public abstract class CodeCleanupOptionDescriptor
	{
	}

	public abstract class CodeCleanupBoolOptionDescriptor : CodeCleanupOptionDescriptor
	{
		protected CodeCleanupBoolOptionDescriptor(string name)
		{
		}
	}

	public sealed class CodeCleanupProfile
	{
		private readonly Dictionary<CodeCleanupOptionDescriptor, object> _settings = new Dictionary<CodeCleanupOptionDescriptor, object>();

		public void SetSetting(CodeCleanupOptionDescriptor descriptor, object value)
		{
			this._settings[descriptor] = value;
		}

		public object GetSetting(CodeCleanupOptionDescriptor descriptor)
		{
			return this._settings.GetValueOrDefault(descriptor);
		}
	}

	public static class CodeCleanup
	{
		public enum DefaultProfileType
		{
			FULL
		}
	}
}

namespace JetBrains.ReSharper.Feature.Services.CSharp.CodeCleanup
{
	public sealed class ArrangeThisQualifier
	{
	}

	public sealed class OptimizeUsings
	{
	}
}
