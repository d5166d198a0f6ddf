using System.IO;
using log4net.Core;
using log4net.ObjectRenderer;

namespace BelmeZa
{
  #region Public Class LogMessageWithContextRenderer
  /// <summary>
  /// An <see cref="IObjectRenderer"/> instance that renders <see cref="LogMessageWithContext"/> messages.
  /// </summary>
  public sealed class LogMessageWithContextRenderer : ObjectRendererSkeleton
  {
    /// <summary>
    /// log4net creates renderers from configuration, which needs this public parameterless
    /// constructor.
    /// </summary>
    public LogMessageWithContextRenderer()
    {
    }

    #region Override implementation of RendererSkeleton

    /// <summary>
    /// We only accept <see cref="LogMessageWithContext"/> objects to render.
    /// </summary>
    /// <param name="aObj"></param>
    /// <returns></returns>
    protected override bool ValidateRenderedType(object aObj)
    {
      return aObj is LogMessageWithContext;
    }

    /// <summary>
    /// Perform the actual rendering of the provided LogMessageWithContext and output it to the provided <see cref="TextWriter"/>.
    /// </summary>
    /// <param name="aRendererMap">The RendererMap to use if the message is itself handled by an IObjectRenderer instance.</param>
    /// <param name="aObj">An instance of <see cref="LogMessageWithContext"/>.</param>
    /// <param name="aWriter">The target <see cref="TextWriter"/>.</param>
    protected override void DoRenderObject(RendererMap aRendererMap, object aObj, TextWriter aWriter)
    {
      // The cast cannot fail here because the base class calls this only after
      // ValidateRenderedType accepted the object.
      LogMessageWithContext lWLogMsg = (LogMessageWithContext)aObj;
      // Render the log message object. A user specified IObjectRenderer may be in place, better use the RendererMap.FindAndRender method.
      aRendererMap.FindAndRender(obj: lWLogMsg.Message, writer: aWriter);
    }
    #endregion
  }
  #endregion
}
