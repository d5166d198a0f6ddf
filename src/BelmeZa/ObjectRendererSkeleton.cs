using System;
using System.IO;
using log4net.ObjectRenderer;
using log4net.Util;

namespace BelmeZa
{
    /// <summary>
    /// Base for log4net object renderers. It handles null objects, type mismatches and exceptions
    /// once, so subclasses implement only the type check and the actual output.
    /// </summary>
    public abstract class ObjectRendererSkeleton : IObjectRenderer
    {
        #region Private Static Fields

        /// <summary>
        /// The fully qualified type of the ObjectRendererSkeleton class.
        /// </summary>
        /// <remarks>
        /// Used by the internal logger to record the Type of the
        /// log message.
        /// </remarks>
        private static readonly Type mDeclaringType = typeof(ObjectRendererSkeleton);

        #endregion Private Static Fields

        #region Public Instance Constructors
        /// <summary>
        /// Empty contructor
        /// </summary>
        public ObjectRendererSkeleton() {}

        #endregion Public Instance Constructors

        #region Public Instance Methods

        void IObjectRenderer.RenderObject(RendererMap aRendererMap, object aObj, TextWriter aWriter)
        {
            // Both are needed below, the map for fallback and nested rendering and the writer for
            // all output, so they are rejected up front.
            if (null == aRendererMap)
                throw new ArgumentNullException(paramName: "aRendererMap");
            if (null == aWriter)
                throw new ArgumentNullException(paramName: "aWriter");
            
            // Notes:
            // It may not be a fault that we receive null objects here...
            // An example may be the logging of a 'null' exception instance where this renderer might be registered
            // to render exceptions.
            if (null == aObj)
            {
                aWriter.Write(SystemInfo.NullText);
                return;
            }

            if (!ValidateRenderedType(aObj))
            {
                // The notice line is written before the fallback output, so the default renderer's
                // text follows it on the next line.
                aWriter.WriteLine("{0} can't render an object of type {1}. Using default renderer instead:", GetType(), aObj.GetType());
                RendererMap.DefaultRenderer.RenderObject(aRendererMap, aObj, aWriter);
                return;
            }

            try
            {
                DoRenderObject(aRendererMap: aRendererMap, aObj: aObj, aWriter: aWriter);
            }
            catch (Exception exc)
            {
                // Exceptions are reported through log4net's internal LogLog and not rethrown, so a
                // faulty renderer cannot break the logging call. Whatever was written before the
                // failure stays in the writer.
                LogLog.Error(mDeclaringType, "ObjectRendererSkeleton: Rendering error on object [" + aObj + "].", exc);
            }
        }
        #endregion Public Instance Methods

        #region Protected Instance Methods

        /// <summary>
        /// Sub classes should override this method to verify the type if their rendered objects.
        /// </summary>
        /// <param name="aObj">The object instance to check.</param>
        /// <returns>
        /// True if the instance can be rendered by sub classes
        /// </returns>
        protected abstract bool ValidateRenderedType(object aObj);

        /// <summary>
        /// Sub classes should override this method to provide perform the actual rendering of their objects.
        /// </summary>
        /// <param name="aRendererMap">The renderer map instance that can be used to locate other <see cref="IObjectRenderer"/>s that might be associated with other
        /// objects</param>
        /// <param name="aObj">The object to render</param>
        /// <param name="aWriter">The <see cref="TextWriter"/> where the rendered result must be written.</param>
        /// <remarks>
        /// Make sure that no exceptions are thrown from this method. They are eventually caught by the caller 
        /// and stack traces are written to stderr if debug is enabled. It is far better to handle
        /// exceptions gracefully in this method when possible.
        /// </remarks>
        protected abstract void DoRenderObject(RendererMap aRendererMap, object aObj, TextWriter aWriter);

        #endregion Protected Instance Methods
    }
}
