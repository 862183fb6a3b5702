// Stand-in for ReSharper 5's daemon, quick fix and bulb API.
namespace JetBrains.ReSharper.Daemon
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	using JetBrains.DocumentModel;
	using JetBrains.ReSharper.Psi;

	public interface IDaemonStage
	{
		IDaemonStageProcess CreateProcess(IDaemonProcess process, DaemonProcessKind processKind);
	}

	public sealed class DaemonStageAttribute : Attribute
	{
		public Type[] StagesBefore { get; set; }
	}

	public abstract class LanguageSpecificDaemonStage
	{
	}

	public interface IDaemonStageProcess
	{
		void Execute(Action<DaemonStageResult> committer);
	}

	public interface IDaemonProcess
	{
		bool InterruptFlag { get; }
		IPsiSourceFile SourceFile { get; }
	}

	public sealed record DaemonProcess(IPsiSourceFile SourceFile) : IDaemonProcess
	{
		public bool InterruptFlag
		{
			get { return false; }
		}
	}

	public enum DaemonProcessKind
	{
		VISIBLE_DOCUMENT
	}

	public enum ErrorStripeRequest
	{
		STRIPE_AND_ERRORS
	}

	public sealed record DaemonStageResult(ICollection<HighlightingInfo> Highlightings);

	public sealed record HighlightingInfo(DocumentRange Range, IHighlighting Highlighting);

	public interface IHighlighting
	{
		string ToolTip { get; }
	}

	public sealed class ConfigurableSeverityHighlightingAttribute : Attribute
	{
		public readonly string ConfigurableSeverityId;

		public ConfigurableSeverityHighlightingAttribute(string configurableSeverityId, string languages)
		{
			this.ConfigurableSeverityId = configurableSeverityId;
		}

		public string ToolTipFormatString { get; set; }
	}

	public enum Severity
	{
		SUGGESTION
	}

	public sealed class HighlightingSettingsManager
	{
		public static readonly HighlightingSettingsManager Instance = new HighlightingSettingsManager();

		private readonly Dictionary<string, Severity> _severities = new Dictionary<string, Severity>();

		public void RegisterConfigurableSeverity(string id, string group, string title, string description, Severity severity)
		{
			this._severities[id] = severity;
		}

		public Severity GetSeverity(IHighlighting highlighting)
		{
			var id = highlighting.GetType().GetCustomAttribute<ConfigurableSeverityHighlightingAttribute>().ConfigurableSeverityId;
			return this._severities[id];
		}
	}
}

namespace JetBrains.ReSharper.Intentions
{
	using System;

	using JetBrains.Util;

	public sealed class QuickFixAttribute : Attribute
	{
	}

	public interface IQuickFix
	{
		bool IsAvailable(IUserDataHolder cache);
	}
}

namespace JetBrains.ReSharper.Feature.Services.Bulbs
{
	using System;

	using JetBrains.Application.Progress;
	using JetBrains.ProjectModel;
	using JetBrains.TextControl;

	public abstract class BulbItemImpl
	{
		public abstract string Text { get; }

		protected abstract Action<ITextControl> ExecutePsiTransaction(ISolution solution, IProgressIndicator progress);

		public void Execute(ISolution solution, ITextControl textControl)
		{
			var action = this.ExecutePsiTransaction(solution, null);
			if(action != null)
			{
				action(textControl);
			}
		}
	}
}
