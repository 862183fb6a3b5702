// Stand-in for ReSharper 5's shell, project and document API.
namespace JetBrains.Application
{
	public interface IShellComponent
	{
		void Init();
	}
}

namespace JetBrains.ComponentModel
{
	using System;

	public enum ProgramConfigurations
	{
		ALL
	}

	public sealed class ShellComponentImplementationAttribute : Attribute
	{
		public ShellComponentImplementationAttribute(ProgramConfigurations configurations)
		{
		}
	}
}

namespace JetBrains.Application.Progress
{
	public interface IProgressIndicator
	{
	}
}

namespace JetBrains.ProjectModel
{
	public interface ISolution
	{
	}

	public interface IProjectFile
	{
	}
}

namespace JetBrains.TextControl
{
	public interface ITextControl
	{
	}
}

namespace JetBrains.Util
{
	public interface IUserDataHolder
	{
	}
}

namespace JetBrains.DocumentModel
{
	public record struct DocumentRange(int StartOffset, int EndOffset);
}
