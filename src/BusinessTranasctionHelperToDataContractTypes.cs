/*
 * Reads typed values out of a batch-input XML description. Each public extension method finds the
 * child of batchInputElement whose local name equals ElementName and converts it to the receiver's
 * type. The first child element of that named element picks the source of the value. A
 * ContextValue names an entry in info.CurrentContexts and a path into it. A Parameter names an
 * entry in info.CurrentParameters. Anything else makes the reader parse the element's own text
 * with the target type's Parse method. List readers walk every child, and for each ContextValue
 * they call private per-type helpers that dispatch on the runtime type of the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInput.Common.Process;
using AlneDex.BatchInput.Common.Parameters;
using Fenlalio.CommonLibrary.SOA;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Common;
using CommonLibrary = Fenlalio.CommonLibrary;

namespace AlneDex.BatchInputFactory {
	/// <summary>
	/// Stateless static holder of the extension overloads. Nothing is cached, so every call
	/// re-reads the XML and whatever contexts and parameters are current in info at that moment.
	/// The receiver's static type chooses the overload; only the Enum reader looks at the
	/// receiver's value. Nullable readers return null for an absent element, and non-nullable ones
	/// return a zero-like default. The GetDataContractValueFromXElement forms either forward to a
	/// GetValueFromXElement overload or repeat its logic.
	/// </summary>
	public static class BusinessTranasctionHelperToDataContractTypes {
		#region Value

		/// <summary>
		/// Resolves a nullable bool in a fixed order: a ContextValue child first, then a Parameter
		/// child, then a literal. The element is matched by local name only.
		/// </summary>
		public static bool? GetValueFromXElement(this bool? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			// Because matching uses LocalName, a namespaced child still matches. SingleOrDefault
			// yields null when no child matches and throws InvalidOperationException when two
			// children share the name.
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				// First() runs before any branch, so the named element must hold at least one
				// child element. A text-only <Flag>true</Flag> throws InvalidOperationException
				// here and never reaches the literal parse below.
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					// Without a Path attribute, the ContextName value doubles as the path. For
					// example, <ContextValue ContextName="Order"/> looks up context "Order" and
					// reads path "Order" from it. ContextName itself must be present, because
					// contextName.Value is dereferenced on the next step whatever Path holds.
					if (xPath == null) {
						xPath = contextName;
					}
					// The context is looked up by the ContextName value. Single-value readers
					// handle only two kinds of context, XmlElementContext and ObjectContext.
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						// An XmlElementContext hands back an XElement whose text is parsed.
						// Boolean.Parse accepts "true" or "false" in any letter case, with
						// surrounding whitespace, and throws FormatException for anything else,
						// such as "1" or "yes".
						return System.Boolean.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<bool>((ObjectContext)curContext, xPath.Value);
					}
					else {
						// Any other context kind, such as a CSV or XML file context, is rejected
						// with ArgumentException here. The list helpers further down accept those
						// kinds instead.
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					// The parameter must have been stored as BatchInputParameter<bool>. An entry
					// stored with any other type argument fails this cast with
					// InvalidCastException.
					var prmtr = (BatchInputParameter<bool>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					// The literal branch is reached when the first child is neither ContextValue
					// nor Parameter. It parses the whole element's Value, which joins all
					// descendant text, so <Flag><V>true</V></Flag> parses "true".
					return System.Boolean.Parse(xElement.Value);
				}
			}
			else {
				// An absent element yields null, so callers can tell a missing value apart from an
				// explicit false.
				return null;
			}
		}

		/// <summary>
		/// Uses the same resolution order as the bool? reader, but with Int64.Parse. The text may
		/// hold only an optional sign and decimal digits within the long range: "12.0" throws
		/// FormatException and "9223372036854775808" throws OverflowException.
		/// </summary>
		public static long? GetValueFromXElement(this long? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int64.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						// For an ObjectContext, the value is read through
						// ContextHelper.GetObjectFromObject with the path rather than parsed from
						// text, so its type must already fit long.
						return ContextHelper.GetObjectFromObject<long>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<long>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					// The literal text goes through Int64.Parse with the current culture. Leading
					// and trailing whitespace is allowed, but group separators such as in "1,000"
					// throw FormatException.
					return System.Int64.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Nullable decimal reader with the same source order. Decimal.Parse without a format
		/// provider follows the thread's current culture.
		/// </summary>
		public static decimal? GetValueFromXElement(this decimal? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);

			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						// Under a culture whose decimal separator is a comma, "1,50" is one and a
						// half. Under a culture where the comma groups digits, the same text
						// parses as 150.
						return System.Decimal.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<decimal>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<decimal>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					// The literal text is read with the same culture rules, and the scale written
					// in the text is kept, so "2.50" keeps two decimal places.
					return System.Decimal.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Int32 version of the nullable reader. Values outside -2147483648..2147483647 throw
		/// OverflowException in every parsing branch, for example "3000000000".
		/// </summary>
		public static int? GetValueFromXElement(this int? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int32.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<int>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					// The value is returned straight from the parameter. Because of the cast to
					// BatchInputParameter<int>, a parameter registered as
					// BatchInputParameter<long> is rejected even when its value would fit in an
					// int.
					var prmtr = (BatchInputParameter<int>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int32.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}
		/// <summary>
		/// Int16 version of the nullable reader. Its range is -32768..32767, so "40000" throws
		/// OverflowException whether it comes from the literal or from an XmlElementContext.
		/// </summary>
		public static short? GetValueFromXElement(this short? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int16.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<short>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<short>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int16.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Repeats the bool? GetValueFromXElement logic line for line instead of forwarding to it.
		/// A change made in one of the two does not reach the other.
		/// </summary>
		public static bool? GetDataContractValueFromXElement(this bool? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Boolean.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<bool>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<bool>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Boolean.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Holds its own copy of the long? resolution. It should stay in step with the long?
		/// GetValueFromXElement overload: both return null for an absent element and parse with
		/// Int64.Parse.
		/// </summary>
		public static long? GetDataContractValueFromXElement(this long? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int64.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<long>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<long>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int64.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}


		/// <summary>
		/// Nullable DateTime reader. DateTime.Parse uses the current culture, so numeric day and
		/// month order in slash-separated text depends on the thread culture. ISO-8601 round-trip
		/// text parses the same everywhere.
		/// </summary>
		public static DateTime? GetValueFromXElement(this DateTime? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.DateTime.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						// An ObjectContext must hold a DateTime value at the path. No text parsing
						// or culture handling happens in this branch.
						return ContextHelper.GetObjectFromObject<DateTime>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<DateTime>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					// Literal text without a time part parses to midnight, and the resulting Kind
					// depends on whether the text carries an offset or a zone marker.
					return System.DateTime.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Returns null when the element is absent. Otherwise the rules match the Guid reader.
		/// </summary>
		public static Guid? GetValueFromXElement(this Guid? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				var firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						// Guid.Parse accepts the standard layouts, with or without hyphens, braces
						// or parentheses, and throws FormatException for any other text.
						return Guid.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<Guid>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<System.Guid>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Guid.Parse(xElement.Value);
				}
			}
			else {
				return null;
			}
		}
		/// <summary>
		/// Forwards with a nullable receiver, so overload resolution picks the DateTime? reader and
		/// an absent element stays null.
		/// </summary>
		public static DateTime? GetDataContractValueFromXElement(this DateTime? _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}


		/// <summary>
		/// Non-nullable bool reader. Its resolution matches the bool? reader, except that an absent
		/// element yields false, so a caller cannot tell a missing element from an explicit false.
		/// </summary>
		public static bool GetValueFromXElement(this bool _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Boolean.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<bool>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<bool>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Boolean.Parse(xElement.Value);
				}
			}
			else {
				// The default for an absent element: parsing the constant "false" always gives
				// false.
				return System.Boolean.Parse("false");
			}
		}

		/// <summary>
		/// Non-nullable long reader. An absent element yields 0; every other path matches the long?
		/// reader, including the First() requirement on a present element.
		/// </summary>
		public static long GetValueFromXElement(this long _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int64.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<long>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<long>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int64.Parse(xElement.Value);
				}
			}
			else {
				return System.Int64.Parse("0");
			}
		}

		/// <summary>
		/// Non-nullable short reader. An absent element yields 0, and present values must fit
		/// -32768..32767.
		/// </summary>
		public static short GetValueFromXElement(this short _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int16.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<short>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<short>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int16.Parse(xElement.Value);
				}
			}
			else {
				return System.Int16.Parse("0");
			}
		}

		/// <summary>
		/// Non-nullable int reader. An absent element yields 0, and the Parameter branch requires a
		/// BatchInputParameter&lt;int&gt;.
		/// </summary>
		public static int GetValueFromXElement(this int _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Int32.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<int>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<int>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Int32.Parse(xElement.Value);
				}
			}
			else {
				return System.Int32.Parse("0");
			}
		}

		/// <summary>
		/// Non-nullable decimal reader. An absent element yields zero with no decimal places;
		/// present text is parsed under the current culture, as in the decimal? reader.
		/// </summary>
		public static decimal GetValueFromXElement(this decimal _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Decimal.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<decimal>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<decimal>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Decimal.Parse(xElement.Value);
				}
			}
			else {
				return System.Decimal.Parse("0");
			}
		}

		/// <summary>
		/// Each of the five forwarders here, for bool, long, short, int and decimal, calls the
		/// non-nullable GetValueFromXElement of the same type. Each therefore inherits that
		/// reader's zero-like default for an absent element.
		/// </summary>
		public static bool GetDataContractValueFromXElement(this bool _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static long GetDataContractValueFromXElement(this long _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static short GetDataContractValueFromXElement(this short _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static int GetDataContractValueFromXElement(this int _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static decimal GetDataContractValueFromXElement(this decimal _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}
		#endregion

		#region DataContracts
		/// <summary>
		/// Forwards to the non-nullable DateTime reader below, so an absent element gives
		/// default(DateTime), which equals DateTime.MinValue.
		/// </summary>
		public static DateTime GetDataContractValueFromXElement(this DateTime _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		/// <summary>
		/// Forwards to the string reader. That reader returns null both for an absent element and
		/// for one that holds only text.
		/// </summary>
		public static string GetDataContractValueFromXElement(this string _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		/// <summary>
		/// Forwards to the byte[] reader, which requires the named element to be present.
		/// </summary>
		public static byte[] GetDataContractValueFromXElement(this byte[] _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		/// <summary>
		/// Forwards to the Enum reader. The receiver must be a non-null boxed enum value, because
		/// its runtime type selects the enum to parse into.
		/// </summary>
		public static System.Enum GetDataContractValueFromXElement(this System.Enum _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}


		/// <summary>
		/// Non-nullable DateTime reader with the same logic as the DateTime? reader. It is a
		/// separate body, not a wrapper of the nullable one. An absent element gives
		/// default(DateTime).
		/// </summary>
		public static System.DateTime GetValueFromXElement(this System.DateTime _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.DateTime.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<System.DateTime>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<System.DateTime>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.DateTime.Parse(xElement.Value);
				}
			}
			else {
				return default(System.DateTime);
			}
		}

		/// <summary>
		/// Turns text into bytes with UTF-8, so the literal "AB" becomes the two bytes 0x41 0x42.
		/// Text is encoded, not decoded from Base64 or hex.
		/// </summary>
		public static byte[] GetValueFromXElement(this byte[] _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			// This reader has no branch for absence. When no child is named ElementName, xElement
			// is null and this line throws NullReferenceException, so the element must exist.
			var firstInnerElem = xElement.Elements().First();
			if (firstInnerElem.Name.LocalName == "ContextValue") {
				var xPath = firstInnerElem.Attribute("Path");
				var contextName = firstInnerElem.Attribute("ContextName");
				if (xPath == null) {
					xPath = contextName;
				}
				var curContext = info.CurrentContexts[contextName.Value];
				if (curContext is XmlElementContext) {
					XmlElementContext ctx = (XmlElementContext)curContext;
					XElement result = ctx.GetData(xPath.Value);
					// Text from an XmlElementContext goes through the same UTF-8 encoding. A
					// character outside ASCII, such as "é", becomes two bytes.
					return new System.Text.UTF8Encoding().GetBytes(result.Value);
				}
				else if (curContext is ObjectContext) {
					// An ObjectContext must already hold a byte array at the path; no encoding
					// step applies in this branch.
					return ContextHelper.GetObjectFromObject<byte[]>((ObjectContext)curContext, xPath.Value);
				}
				else {
					throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
				}
			}
			else if (firstInnerElem.Name.LocalName == "Parameter") {
				var nameAttr = firstInnerElem.Attribute("Name");
				var prmtr = (BatchInputParameter<byte[]>)info.CurrentParameters[nameAttr.Value];
				return prmtr.Value;
			}
			else {
				return new System.Text.UTF8Encoding().GetBytes(xElement.Value);
			}
		}

		/// <summary>
		/// Besides presence, this reader requires HasElements. A text-only
		/// &lt;Name&gt;abc&lt;/Name&gt; therefore returns null just like an absent element. A
		/// wrapped form such as &lt;Name&gt;&lt;V&gt;abc&lt;/V&gt;&lt;/Name&gt; reaches the literal
		/// branch and returns "abc".
		/// </summary>
		public static string GetValueFromXElement(this string _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null && xElement.HasElements) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						// No parsing is done: the selected element's text is returned as is, with
						// any whitespace it contains.
						return result.Value;
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<string>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = info.CurrentParameters[nameAttr.Value];

					// Two parameter subclasses ignore any stored value. A
					// UserCodeBatchInputParameter resolves to info.SessionInfo.ResponsibleUser,
					// and a CompanyCodeBatchInputParameter resolves to
					// info.SessionInfo.LoggedCompanyCode, both read at call time.
					if (prmtr is UserCodeBatchInputParameter) {
						return info.SessionInfo.ResponsibleUser;
					}
					else if (prmtr is CompanyCodeBatchInputParameter) {
						return info.SessionInfo.LoggedCompanyCode;
					}
					else {
						// Any other parameter is fetched again by the same key and must be a
						// BatchInputParameter<string>; other types throw InvalidCastException.
						var parameter = (BatchInputParameter<string>)info.CurrentParameters[nameAttr.Value];
						return parameter.Value;
					}
				}
				else {
					// The literal result is the concatenated text of all descendants, so two
					// children holding "a" and "b" yield "ab".
					return xElement.Value;
				}
			}
			else {
				return null;
			}
		}

		public static Dictionary<long, string> GetValueFromXElement(this Dictionary<long, string> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return null;
		}

		public static Dictionary<string, string> GetValueFromXElement(this Dictionary<string, string> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return null;
		}

		/// <summary>
		/// Parses into the runtime type of the receiver, so a null receiver throws on GetType. Only
		/// the literal form is read: ContextValue and Parameter children are not recognised. The
		/// element must exist, because xElement.Value is read without a check. Enum.Parse is
		/// case-sensitive here and accepts both member names and numeric text.
		/// </summary>
		public static System.Enum GetValueFromXElement(this System.Enum _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			var result = (Enum)Enum.Parse(_this.GetType(), xElement.Value);

			// Enum.Parse accepts any numeric string, such as "42" for an enum with no member 42,
			// and IsDefined rejects such results. It also rejects comma-joined names such as "A,
			// B", unless some single member has exactly that combined value.
			if (!Enum.IsDefined(_this.GetType(), result))
				throw new Exception("The specified struct is not a Enum type");

			return result;
		}

		/// <summary>
		/// Non-nullable Guid reader. An absent element yields Guid.Empty where the nullable reader
		/// yields null; present values follow the same three sources.
		/// </summary>
		public static System.Guid GetValueFromXElement(this System.Guid _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				XElement firstInnerElem = xElement.Elements().First();
				if (firstInnerElem.Name.LocalName == "ContextValue") {
					var xPath = firstInnerElem.Attribute("Path");
					var contextName = firstInnerElem.Attribute("ContextName");
					if (xPath == null) {
						xPath = contextName;
					}
					var curContext = info.CurrentContexts[contextName.Value];
					if (curContext is XmlElementContext) {
						XmlElementContext ctx = (XmlElementContext)curContext;
						XElement result = ctx.GetData(xPath.Value);
						return System.Guid.Parse(result.Value);
					}
					else if (curContext is ObjectContext) {
						return ContextHelper.GetObjectFromObject<System.Guid>((ObjectContext)curContext, xPath.Value);
					}
					else {
						throw new System.ArgumentException(string.Format("ContextType not yet supported: {0}.", curContext.ToString()));
					}
				}
				else if (firstInnerElem.Name.LocalName == "Parameter") {
					var nameAttr = firstInnerElem.Attribute("Name");
					var prmtr = (BatchInputParameter<System.Guid>)info.CurrentParameters[nameAttr.Value];
					return prmtr.Value;
				}
				else {
					return System.Guid.Parse(xElement.Value);
				}
			}
			else {
				return System.Guid.Empty;
			}
		}

		/// <summary>
		/// Forwards to the StringListDataRecord reader, which returns null when the element is
		/// absent or has no child elements.
		/// </summary>
		public static Fenlalio.CommonLibrary.Collections.StringListDataRecord GetDataContractValueFromXElement(this CommonLibrary.Collections.StringListDataRecord _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		/// <summary>
		/// Forwards to the EntityIdListDataRecord reader, which gathers its values as longs through
		/// the long helpers.
		/// </summary>
		public static Fenlalio.CommonLibrary.Collections.EntityIdListDataRecord GetDataContractValueFromXElement(this CommonLibrary.Collections.EntityIdListDataRecord _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static T GetNIEDataContractValueFromXElement<T>(this T _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName)
			where T : EntityDataContract {
			return default(T);
		}
		public static CommonLibrary.Collections.CodeVersionNormDataRecord GetValueFromXElement(this CommonLibrary.Collections.CodeVersionNormDataRecord _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			var result = new CommonLibrary.Collections.CodeVersionNormDataRecord();
			if (xElement != null && xElement.Elements().Count() > 0) {
				return result;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Collects strings from every child of the named element in document order. A direct
		/// ContextValue child adds all the values its context yields. A child that repeats
		/// ElementName must wrap exactly one ContextValue. For example,
		/// &lt;Codes&gt;&lt;ContextValue ContextName="A"/&gt;&lt;Codes&gt;&lt;ContextValue
		/// ContextName="B" Path="x"/&gt;&lt;/Codes&gt;&lt;/Codes&gt; appends A's values, then B's.
		/// </summary>
		public static StringListDataRecord GetValueFromXElement(this CommonLibrary.Collections.StringListDataRecord _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			XElement xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			CommonLibrary.Collections.StringListDataRecord result = new CommonLibrary.Collections.StringListDataRecord();
			// An absent element, or one with no child elements, yields null rather than an empty
			// record.
			if (xElement != null && xElement.Elements().Count() > 0) {
				foreach (var i in xElement.Elements()) {
					if (i.Name.LocalName == "ContextValue") {
						// ElementName is passed on because CSV contexts read the column with that
						// name and ignore the Path attribute.
						result.AddRange(GetStringParametersObjectFromContextElement(i, info, ElementName));
					}
					else if (i.Name.LocalName == ElementName) {
						// SingleOrDefault throws InvalidOperationException when the nested element
						// holds two ContextValue children. The null check that follows turns the
						// zero case into ArgumentException.
						XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
						if (innerElem == null) {
							throw new ArgumentException("Could not find ContextValue.");
						}

						result.AddRange(GetStringParametersObjectFromContextElement(innerElem, info, ElementName));
					}
					else {
						// Every other child kind throws ArgumentException, including a Parameter
						// or a literal child, so list readers accept context data only.
						throw new ArgumentException("Could not find ContextValue.");
					}
				}
				return result;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Follows the same child rules as the string list reader, but values come from the long
		/// helpers: text must pass Int64.Parse, and object data must hold boxed longs.
		/// </summary>
		public static CommonLibrary.Collections.EntityIdListDataRecord GetValueFromXElement(this CommonLibrary.Collections.EntityIdListDataRecord _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			CommonLibrary.Collections.EntityIdListDataRecord result = new CommonLibrary.Collections.EntityIdListDataRecord();
			if (xElement != null && xElement.Elements().Count() > 0) {
				foreach (XElement i in xElement.Elements()) {
					if (i.Name.LocalName == "ContextValue") {
						result.AddRange(GetLongParametersObjectFromContextElement(i, info, ElementName));
					}
					else if (i.Name.LocalName == ElementName) {
						XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
						if (innerElem == null) {
							throw new ArgumentException("Could not find ContextValue.");
						}

						result.AddRange(GetLongParametersObjectFromContextElement(innerElem, info, ElementName));
					}
					else {
						throw new ArgumentException("Could not find ContextValue.");
					}
				}
				return result;
			}
			else {
				return null;
			}
		}
		public static T GetNIEValueFromXElement<T>(this T _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName)
					where T : IBaseEntity {
			return _this;
		}

		/// <summary>
		/// Builds entities of type T from context data, passing releaseName, packageName and
		/// entityName through to BatchInputFactory. Its empty case differs from the value-list
		/// readers: a present element with no child elements returns an empty list, and only an
		/// absent element returns null.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<T> GetNIECollectionValueFromXElement<T>(this CommonLibrary.Collections.CustomList<T> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName, string releaseName, string packageName, string entityName)
					where T : IBaseEntity {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<T> result = new CommonLibrary.Collections.CustomList<T>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					// Each ContextValue can contribute many entities: one per child of an XML file
					// context, one per CSV line, or one per item of an ObjectContext sequence.
					foreach (XElement i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							result.AddRange(GetEntitiesObjectFromContextElement<T>(i, info, releaseName, packageName, entityName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetEntitiesObjectFromContextElement<T>(innerElem, info, releaseName, packageName, entityName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
				}

				return result;
			}

			return null;
		}


		public static Fenlalio.CommonLibrary.Collections.CustomList<T> GetDataContractCollectionValueFromXElement<T>(this CommonLibrary.Collections.CustomList<T> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName)
			where T : Fenlalio.CommonLibrary.SOA.EntityDataContract {
			return null;
		}

		/// <summary>
		/// Each of these six forwarders, for bool, string, float, int, long and DateTime, resolves
		/// to the non-generic CustomList overload of the same element type below rather than to the
		/// generic BaseEntity4Search overload.
		/// </summary>
		public static Fenlalio.CommonLibrary.Collections.CustomList<bool> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<bool> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static Fenlalio.CommonLibrary.Collections.CustomList<string> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<string> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static Fenlalio.CommonLibrary.Collections.CustomList<float> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<float> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static Fenlalio.CommonLibrary.Collections.CustomList<int> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<int> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static Fenlalio.CommonLibrary.Collections.CustomList<long> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<long> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		public static Fenlalio.CommonLibrary.Collections.CustomList<DateTime> GetDataContractValueFromXElement(this CommonLibrary.Collections.CustomList<DateTime> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			return _this.GetValueFromXElement(batchInputElement, context, info, ElementName);
		}

		/// <summary>
		/// Returns null both when the element is absent and when it has no child elements. The
		/// result is returned only from inside the inner check; every other path falls through to
		/// the final return null.
		/// </summary>
		public static Fenlalio.CommonLibrary.Collections.CustomList<bool> GetValueFromXElement(this CommonLibrary.Collections.CustomList<bool> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<bool> result = new CommonLibrary.Collections.CustomList<bool>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					foreach (var i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							// Each ContextValue is turned into booleans by the boolean helpers.
							// Boolean.Parse applies to XML and CSV text, and ObjectContext items
							// must be boxed bools.
							result.AddRange(GetBooleanParametersObjectFromContextElement(i, info, ElementName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetBooleanParametersObjectFromContextElement(innerElem, info, ElementName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Follows the same rules as the StringListDataRecord reader but fills a
		/// CustomList&lt;string&gt;. An XML context contributes each selected element's raw text.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<string> GetValueFromXElement(this CommonLibrary.Collections.CustomList<string> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			CommonLibrary.Collections.CustomList<string> result = new CommonLibrary.Collections.CustomList<string>();
			if (xElement != null && xElement.Elements().Count() > 0) {
				foreach (var i in xElement.Elements()) {
					if (i.Name.LocalName == "ContextValue") {
						result.AddRange(GetStringParametersObjectFromContextElement(i, info, ElementName));
					}
					else if (i.Name.LocalName == ElementName) {
						XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
						if (innerElem == null) {
							throw new ArgumentException("Could not find ContextValue.");
						}

						result.AddRange(GetStringParametersObjectFromContextElement(innerElem, info, ElementName));
					}
					else {
						throw new ArgumentException("Could not find ContextValue.");
					}
				}
				return result;
			}
			else {
				return null;
			}
		}
		/// <summary>
		/// Float list reader. Single.Parse follows the current culture for the decimal separator,
		/// and ObjectContext items must be boxed floats exactly.
		/// </summary>
		public static Fenlalio.CommonLibrary.Collections.CustomList<float> GetValueFromXElement(this CommonLibrary.Collections.CustomList<float> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<float> result = new CommonLibrary.Collections.CustomList<float>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					foreach (var i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							result.AddRange(GetFloatParametersObjectFromContextElement(i, info, ElementName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetFloatParametersObjectFromContextElement(innerElem, info, ElementName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Int list reader. Every text value must fit Int32, and ObjectContext items must be boxed
		/// ints.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<int> GetValueFromXElement(this CommonLibrary.Collections.CustomList<int> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<int> result = new CommonLibrary.Collections.CustomList<int>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					foreach (var i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							result.AddRange(GetIntParametersObjectFromContextElement(i, info, ElementName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetIntParametersObjectFromContextElement(innerElem, info, ElementName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Long list reader with the same child rules. Values come from
		/// GetLongParametersObjectFromContextElement, in document order and then context order.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<long> GetValueFromXElement(this CommonLibrary.Collections.CustomList<long> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<long> result = new CommonLibrary.Collections.CustomList<long>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					foreach (var i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							result.AddRange(GetLongParametersObjectFromContextElement(i, info, ElementName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetLongParametersObjectFromContextElement(innerElem, info, ElementName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// DateTime list reader. Text values go through DateTime.Parse under the current culture,
		/// and object items must be boxed DateTime values.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<DateTime> GetValueFromXElement(this CommonLibrary.Collections.CustomList<DateTime> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			if (xElement != null) {
				CommonLibrary.Collections.CustomList<DateTime> result = new CommonLibrary.Collections.CustomList<DateTime>();
				if (xElement != null && xElement.Elements().Count() > 0) {
					foreach (var i in xElement.Elements()) {
						if (i.Name.LocalName == "ContextValue") {
							result.AddRange(GetDateTimeParametersObjectFromContextElement(i, info, ElementName));
						}
						else if (i.Name.LocalName == ElementName) {
							XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
							if (innerElem == null) {
								throw new ArgumentException("Could not find ContextValue.");
							}

							result.AddRange(GetDateTimeParametersObjectFromContextElement(innerElem, info, ElementName));
						}
						else {
							throw new ArgumentException("Could not find ContextValue.");
						}
					}
					return result;
				}
			}

			return null;
		}

		public static CommonLibrary.Collections.CustomList<T> GetValueFromXElement<T>(this CommonLibrary.Collections.CustomList<T> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName)
			where T : BaseEntity4Search {
			return null;
		}

		/// <summary>
		/// Guid list reader. It creates the result before checking, but the outcome matches the
		/// other list readers: null when the element is absent or has no children.
		/// </summary>
		public static CommonLibrary.Collections.CustomList<System.Guid> GetValueFromXElement(this CommonLibrary.Collections.CustomList<System.Guid> _this, XElement batchInputElement, IContext context, BatchInputProcessInfo info, string ElementName) {
			var xElement = batchInputElement.Elements().SingleOrDefault(elemName => elemName.Name.LocalName == ElementName);
			CommonLibrary.Collections.CustomList<System.Guid> result = new CommonLibrary.Collections.CustomList<System.Guid>();
			if (xElement != null && xElement.Elements().Count() > 0) {
				foreach (var i in xElement.Elements()) {
					if (i.Name.LocalName == "ContextValue") {
						result.AddRange(GetGuidParametersObjectFromContextElement(i, info, ElementName));
					}
					else if (i.Name.LocalName == ElementName) {
						XElement innerElem = i.Elements().SingleOrDefault(elem => elem.Name.LocalName == "ContextValue");
						if (innerElem == null) {
							throw new ArgumentException("Could not find ContextValue.");
						}

						result.AddRange(GetGuidParametersObjectFromContextElement(innerElem, info, ElementName));
					}
					else {
						throw new ArgumentException("Could not find ContextValue.");
					}
				}
				return result;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Dispatches on the context's runtime type and returns a new list every time. A context of
		/// any kind not listed adds nothing, so the caller receives no entities and no exception.
		/// </summary>
		private static List<T> GetEntitiesObjectFromContextElement<T>(XElement contextElem, BatchInputProcessInfo info, string releaseName, string packageName, string entityName) where T : IBaseEntity {
			List<T> result = new List<T>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				// An XmlElementContext yields exactly one entity, built from the element its
				// GetData returns for the path.
				result.Add(GetEntityObjectFromXElement<T>((XmlElementContext)curContext, xPathOriginal.Value, info, releaseName, packageName, entityName));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetEntitiesObjectFromXmlFile<T>((XmlFileContext)curContext, xPathOriginal.Value, info, releaseName, packageName, entityName));
			}
			else if (curContext is ObjectContext) {
				// ObjectContext items bypass the factory: the data at the path is cast item by
				// item to T.
				result.AddRange(GetEntitiesObjectFromObject<T>((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			//CSV
			else if (curContext is CsvLineContext) {
				// A CSV line builds one entity from the whole line. The Path attribute plays no
				// part for CSV contexts.
				result.Add(GetEntityObjectFromCsvLine<T>((CsvLineContext)curContext, info, releaseName, packageName, entityName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetEntitiesObjectFromCsvFile<T>((CsvFileContext)curContext, info, releaseName, packageName, entityName));
			}

			return result;
		}

		/// <summary>
		/// Selects the element at path and lets BatchInputFactory.BuildObjectFromXmlElement build
		/// the entity with the context's MappingFields. The cast to T throws InvalidCastException
		/// if the factory returns some other type.
		/// </summary>
		private static T GetEntityObjectFromXElement<T>(XmlElementContext ctx, string path, BatchInputProcessInfo info, string releaseName, string packageName, string entityName) where T : IBaseEntity {
			XElement value = ctx.GetData(path);
			return (T)BatchInputFactory.BuildObjectFromXmlElement(releaseName, packageName, entityName, value, ctx.MappingFields);
		}

		/// <summary>
		/// Hands the entire line context to BatchInputFactory.BuildObjectFromCsvElement and casts
		/// the result to T.
		/// </summary>
		private static T GetEntityObjectFromCsvLine<T>(CsvLineContext ctx, BatchInputProcessInfo info, string releaseName, string packageName, string entityName) where T : IBaseEntity {
			return (T)BatchInputFactory.BuildObjectFromCsvElement(releaseName, packageName, entityName, ctx);
		}

		/// <summary>
		/// Yields one entity per entry of ctx.CsvLines, in order; a file with no lines yields an
		/// empty list.
		/// </summary>
		private static List<T> GetEntitiesObjectFromCsvFile<T>(CsvFileContext ctx, BatchInputProcessInfo info, string releaseName, string packageName, string entityName) where T : IBaseEntity {
			var result = new List<T>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetEntityObjectFromCsvLine<T>(i, info, releaseName, packageName, entityName));
			}

			return result;
		}

		/// <summary>
		/// Wraps each child of the file's XPath element in a new XmlElementContext built from the
		/// same path and the file's Fields. Each is then read through the single-element builder,
		/// so a file element with three children gives three entities.
		/// </summary>
		private static List<T> GetEntitiesObjectFromXmlFile<T>(XmlFileContext ctx, string path, BatchInputProcessInfo info, string releaseName, string packageName, string entityName) where T : IBaseEntity {
			var result = new List<T>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetEntityObjectFromXElement<T>(newCtx, path, info, releaseName, packageName, entityName));
			}

			return result;
		}

		/// <summary>
		/// The data at path must convert to IEnumerable&lt;object&gt;. ToList runs eagerly, so a
		/// sequence holding one item of another type fails at that item with InvalidCastException.
		/// </summary>
		private static List<T> GetEntitiesObjectFromObject<T>(ObjectContext ctx, string path, BatchInputProcessInfo info) where T : IBaseEntity {
			object data = ctx.GetData(path);
			return ((IEnumerable<object>)data).Select(obj => (T)obj).ToList<T>();
		}

		/// <summary>
		/// Gathers long values from one ContextValue. An XmlElementContext gives one value, an
		/// XmlFileContext one per child of its XPath element, an ObjectContext one per item at the
		/// path, a CsvLineContext one from the column named ElementName, and a CsvFileContext one
		/// per line. Any other context kind contributes nothing.
		/// </summary>
		private static List<long> GetLongParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, String ElementName) {
			List<long> result = new List<long>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetLongParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetLongParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetLongParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				// For CSV contexts the column is chosen by ElementName, not by Path. For example,
				// ElementName "Ids" reads the "Ids" field of the line.
				result.Add(GetLongParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetLongParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Parses the selected element's text with Int64.Parse. A decimal point or an out-of-range
		/// value throws.
		/// </summary>
		private static long GetLongParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			return System.Int64.Parse(value.Value);
		}

		/// <summary>
		/// Yields one long per child of the file's XPath element, each read with the same path
		/// through a new XmlElementContext.
		/// </summary>
		private static List<long> GetLongParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<long>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetLongParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		/// <summary>
		/// The data must convert to IEnumerable&lt;object&gt;. An object array of boxed values
		/// works, but a List&lt;long&gt; does not, because covariance does not apply to value-type
		/// elements. Each item must be a boxed long exactly, since unboxing a boxed int as long
		/// throws InvalidCastException.
		/// </summary>
		private static List<long> GetLongParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			return ((IEnumerable<Object>)data).Select(obj => (long)obj).ToList<long>();
		}

		/// <summary>
		/// An empty CSV field, or one holding "1.5", makes Int64.Parse throw FormatException.
		/// </summary>
		private static long GetLongParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			return Int64.Parse(ctx.GetFieldByName(ElementName));
		}

		/// <summary>
		/// Yields one value per line, in line order, all from the same column.
		/// </summary>
		private static List<long> GetLongParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<long>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetLongParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch as the long version but produces floats, with the same
		/// rule that unknown context kinds add nothing.
		/// </summary>
		private static List<float> GetFloatParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, String ElementName) {
			List<float> result = new List<float>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetFloatParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetFloatParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetFloatParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetFloatParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetFloatParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Single.Parse follows the current culture, so "2.5" and "2,5" are read differently from
		/// one culture to another.
		/// </summary>
		private static float GetFloatParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			return Single.Parse(value.Value);
		}

		private static List<float> GetFloatParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<float>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetFloatParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<float> GetFloatParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Items must be boxed floats. A boxed double, for example, cannot be unboxed as float
			// and throws InvalidCastException.
			return ((IEnumerable<Object>)data).Select(obj => (float)obj).ToList<float>();
		}

		/// <summary>
		/// CSV text is parsed with float.Parse under the current culture, like the XML path.
		/// </summary>
		private static float GetFloatParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			return float.Parse(ctx.GetFieldByName(ElementName));
		}

		private static List<float> GetFloatParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<float>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetFloatParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch, producing DateTime values.
		/// </summary>
		private static List<DateTime> GetDateTimeParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, String ElementName) {
			List<DateTime> result = new List<DateTime>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetDateTimeParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetDateTimeParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetDateTimeParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetDateTimeParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetDateTimeParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		private static DateTime GetDateTimeParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			// DateTime.Parse under the current culture decides the day and month order for numeric
			// dates.
			return DateTime.Parse(value.Value);
		}

		private static List<DateTime> GetDateTimeParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<DateTime>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetDateTimeParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<DateTime> GetDateTimeParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Each item must be a boxed DateTime. A string item is not parsed; it throws
			// InvalidCastException.
			return ((IEnumerable<Object>)data).Select(obj => (DateTime)obj).ToList<DateTime>();
		}

		private static DateTime GetDateTimeParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			// CSV text is parsed with DateTime.Parse and the same culture rules as the XML path.
			return DateTime.Parse(ctx.GetFieldByName(ElementName));
		}

		private static List<DateTime> GetDateTimeParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<DateTime>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetDateTimeParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch, producing strings with no parsing step, so text sources
		/// never throw format errors here.
		/// </summary>
		private static List<string> GetStringParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, String ElementName) {
			List<String> result = new List<String>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetStringParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetStringParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetStringParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetStringParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetStringParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		private static String GetStringParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			// Returns the selected element's Value, which joins the text of all its descendants.
			return value.Value;
		}

		private static List<string> GetStringParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<string>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetStringParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<string> GetStringParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Items are cast with (string)obj, which is a reference cast. Null items pass through
			// as null, while non-string items such as boxed numbers throw InvalidCastException
			// rather than being converted to text.
			return ((IEnumerable<Object>)data).Select(obj => (string)obj).ToList<string>();
		}

		private static String GetStringParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			// Returns whatever GetFieldByName gives for the column named ElementName, without
			// trimming or conversion.
			return ctx.GetFieldByName(ElementName);
		}

		private static List<string> GetStringParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<String>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetStringParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch, producing booleans.
		/// </summary>
		private static List<bool> GetBooleanParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, string ElementName) {
			List<bool> result = new List<bool>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetBooleanParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetBooleanParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetBooleanParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetBooleanParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetBooleanParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		private static bool GetBooleanParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			// Boolean.Parse accepts only "true" or "false", in any letter case.
			return Boolean.Parse(value.Value);
		}

		private static List<bool> GetBooleanParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<bool>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetBooleanParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<bool> GetBooleanParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Items must be boxed bools; unboxing anything else throws InvalidCastException.
			return ((IEnumerable<Object>)data).Select(obj => (bool)obj).ToList<bool>();
		}

		private static bool GetBooleanParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			// CSV values such as "1" or "yes" throw FormatException; only "true" or "false" are
			// accepted.
			return Boolean.Parse(ctx.GetFieldByName(ElementName));
		}

		private static List<bool> GetBooleanParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<bool>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetBooleanParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch, producing ints.
		/// </summary>
		private static List<int> GetIntParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, string ElementName) {
			List<int> result = new List<int>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];

			if (curContext is XmlElementContext) {
				result.Add(GetIntParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetIntParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetIntParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetIntParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetIntParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		private static int GetIntParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			// Int32.Parse throws OverflowException for text beyond the int range, such as
			// "3000000000".
			return Int32.Parse(value.Value);
		}

		private static List<int> GetIntParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<int>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetIntParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<int> GetIntParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Items must be boxed ints exactly. A boxed long with a small value still throws
			// InvalidCastException.
			return ((IEnumerable<Object>)data).Select(obj => (int)obj).ToList<int>();
		}

		private static int GetIntParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			// The CSV column must hold integer text within the int range.
			return Int32.Parse(ctx.GetFieldByName(ElementName));
		}

		private static List<int> GetIntParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<int>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetIntParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		/// <summary>
		/// Uses the same five-way dispatch, producing Guids.
		/// </summary>
		private static List<System.Guid> GetGuidParametersObjectFromContextElement(XElement contextElem, BatchInputProcessInfo info, String ElementName) {
			List<System.Guid> result = new List<System.Guid>();
			var xPathOriginal = contextElem.Attribute("Path");
			var contextName = contextElem.Attribute("ContextName");
			if (xPathOriginal == null) {
				xPathOriginal = contextName;
			}

			var curContext = info.CurrentContexts[contextName.Value];
			if (curContext is XmlElementContext) {
				result.Add(GetGuidParametersObjectFromXElement((XmlElementContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is XmlFileContext) {
				result.AddRange(GetGuidParametersObjectFromXmlFile((XmlFileContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is ObjectContext) {
				result.AddRange(GetGuidParametersObjectFromObject((ObjectContext)curContext, xPathOriginal.Value, info));
			}
			else if (curContext is CsvLineContext) {
				result.Add(GetGuidParametersObjectFromCsvLine((CsvLineContext)curContext, info, ElementName));
			}
			else if (curContext is CsvFileContext) {
				result.AddRange(GetGuidParametersObjectFromCsvFile((CsvFileContext)curContext, info, ElementName));
			}

			return result;
		}

		private static System.Guid GetGuidParametersObjectFromXElement(XmlElementContext ctx, string path, BatchInputProcessInfo info) {
			XElement value = ctx.GetData(path);
			// Guid.Parse accepts the standard textual layouts and throws FormatException for
			// anything else.
			return System.Guid.Parse(value.Value);
		}

		private static List<Guid> GetGuidParametersObjectFromXmlFile(XmlFileContext ctx, string path, BatchInputProcessInfo info) {
			var result = new List<System.Guid>();
			foreach (var i in ctx.GetXPathElement().Elements()) {
				var newCtx = new XmlElementContext(path, i, ctx.Fields);
				result.Add(GetGuidParametersObjectFromXElement(newCtx, path, info));
			}

			return result;
		}

		private static List<Guid> GetGuidParametersObjectFromObject(ObjectContext ctx, string path, BatchInputProcessInfo info) {
			Object data = ctx.GetData(path);
			// Items must be boxed Guid values. A Guid held as a string is not parsed and throws
			// InvalidCastException.
			return ((IEnumerable<Object>)data).Select(obj => (System.Guid)obj).ToList<Guid>();
		}

		private static Guid GetGuidParametersObjectFromCsvLine(CsvLineContext ctx, BatchInputProcessInfo info, string ElementName) {
			// CSV text goes through Guid.Parse, so an empty field throws FormatException.
			return System.Guid.Parse(ctx.GetFieldByName(ElementName));
		}

		/// <summary>
		/// Yields one Guid per line, in line order, all from the column named ElementName.
		/// </summary>
		private static List<Guid> GetGuidParametersObjectFromCsvFile(CsvFileContext ctx, BatchInputProcessInfo info, string ElementName) {
			var result = new List<System.Guid>();
			foreach (var i in ctx.CsvLines) {
				result.Add(GetGuidParametersObjectFromCsvLine(i, info, ElementName));
			}

			return result;
		}

		#endregion
	}
}
