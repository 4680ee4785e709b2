// Stand-in for the Scaleform GFx plug-in for Unity: the manager, the movie base class, Value and the SFCamera/SFRTT behaviours; no Flash player, the host plays menu.swf's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Scaleform;
using Scaleform.GFx;
using UnityEngine;

namespace Scaleform
{
	public enum ScaleModeType
	{
		SM_NoScale,
		SM_ShowAll,
		SM_ExactFit,
		SM_NoBorder
	}

	public class SFMovieCreationParams
	{
		public string MovieName;
		public ScaleModeType TheScaleModeType = ScaleModeType.SM_ShowAll;
		public bool IsInitFirstFrame = true;
	}

	public class SFGamepad
	{
		public void Update()
		{
		}
	}

	public class SFManager
	{
		/// The movies created with this manager, in creation order.
		public List<Movie> Movies = new List<Movie>();

		/// Commands queued by the Flash player; there is none, the host calls CallMovieMethod directly.
		public void ProcessCommands()
		{
		}

		/// Runs each movie's Update().
		public void Update()
		{
			foreach (Movie pMovie in Movies.ToArray())
			{
				pMovie.Update();
			}
		}

		/// Advances the Flash timelines; nothing is played or drawn here.
		public void Advance(float fDeltaTime)
		{
		}

		/// Calls the movie's public instance method named `method` as Flash would, converting each
		/// string argument to the parameter type (string, int, float, double, bool, enum by name;
		/// an object parameter gets a double for a number, a bool for true/false, else the text).
		/// Returns null on success, else an error message. A return value is printed as `=> value`.
		/// An exception thrown by the method itself is rethrown.
		public string CallMovieMethod(Movie movie, string method, string[] args)
		{
			if (movie == null)
				return "no movie";
			if (args == null)
				args = new string[0];

			string sError = null;
			bool bFound = false;
			foreach (MethodInfo pInfo in movie.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (pInfo.Name != method || pInfo.IsGenericMethodDefinition)
					continue;
				bFound = true;

				ParameterInfo[] pParams = pInfo.GetParameters();
				if (args.Length > pParams.Length)
				{
					sError = string.Format("{0} takes {1} argument(s), {2} given", method, pParams.Length, args.Length);
					continue;
				}
				object[] pValues = new object[pParams.Length];
				string sArgError = null;
				for (int i = 0; i < pParams.Length && sArgError == null; i++)
				{
					if (i < args.Length)
					{
						if (!TryConvert(args[i], pParams[i].ParameterType, out pValues[i]))
							sArgError = string.Format("{0}: argument {1} '{2}' is not a {3}", method, i + 1, args[i], pParams[i].ParameterType.Name);
					}
					else if (pParams[i].HasDefaultValue)
					{
						pValues[i] = pParams[i].DefaultValue;
					}
					else
					{
						sArgError = string.Format("{0} takes {1} argument(s), {2} given", method, pParams.Length, args.Length);
					}
				}
				if (sArgError != null)
				{
					sError = sArgError;
					continue;
				}

				object pResult;
				try
				{
					pResult = pInfo.Invoke(movie, pValues);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
				if (pInfo.ReturnType != typeof(void))
					Console.WriteLine("=> " + Value.Format(pResult));
				return null;
			}
			if (!bFound)
				return "unknown method: " + method;
			return sError;
		}

		private static bool TryConvert(string sArg, Type pType, out object pValue)
		{
			pValue = null;
			CultureInfo pInv = CultureInfo.InvariantCulture;
			if (pType == typeof(string))
			{
				pValue = sArg;
				return true;
			}
			if (sArg == null)
				return false;
			if (pType == typeof(int))
			{
				int i;
				if (!int.TryParse(sArg, NumberStyles.Integer, pInv, out i))
					return false;
				pValue = i;
				return true;
			}
			if (pType == typeof(float))
			{
				float f;
				if (!float.TryParse(sArg, NumberStyles.Float, pInv, out f))
					return false;
				pValue = f;
				return true;
			}
			if (pType == typeof(double))
			{
				double d;
				if (!double.TryParse(sArg, NumberStyles.Float, pInv, out d))
					return false;
				pValue = d;
				return true;
			}
			if (pType == typeof(bool))
			{
				if (sArg == "true" || sArg == "1")
					pValue = true;
				else if (sArg == "false" || sArg == "0")
					pValue = false;
				else
					return false;
				return true;
			}
			if (pType == typeof(object))
			{
				// Flash hands a Number over as a double, a Boolean as a bool and anything else as text.
				double d;
				if (double.TryParse(sArg, NumberStyles.Float, pInv, out d))
					pValue = d;
				else if (sArg == "true" || sArg == "false")
					pValue = sArg == "true";
				else
					pValue = sArg;
				return true;
			}
			if (pType.IsEnum)
			{
				if (!Enum.IsDefined(pType, sArg))
					return false;
				pValue = Enum.Parse(pType, sArg);
				return true;
			}
			return false;
		}
	}
}

namespace Scaleform.GFx
{
	public class Movie
	{
		public SFManager SFMgr;
		private bool m_bFocus;

		public Movie(SFManager sfmgr, SFMovieCreationParams cp)
		{
			SFMgr = sfmgr;
			if (sfmgr != null)
				sfmgr.Movies.Add(this);
		}

		public virtual void Update()
		{
		}

		public void SetFocus(bool focus)
		{
			m_bFocus = focus;
		}
	}

	/// A handle on an ActionScript value. Invoke prints the call and records it in Calls.
	public class Value
	{
		/// Every call made through Invoke, as "name(arg1, arg2, ...)"; tests read and clear it.
		public static List<string> Calls = new List<string>();

		public Value()
		{
		}

		public Value Invoke(string methodName, params object[] args)
		{
			string[] sArgs = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < sArgs.Length; i++)
				sArgs[i] = Format(args[i]);
			string sCall = methodName + "(" + string.Join(", ", sArgs) + ")";
			Calls.Add(sCall);
			Console.WriteLine("flash> " + sCall);
			return new Value();
		}

		internal static string Format(object pValue)
		{
			if (pValue == null)
				return "null";
			if (pValue is bool)
				return (bool)pValue ? "true" : "false";
			IFormattable pFormattable = pValue as IFormattable;
			if (pFormattable != null)
				return pFormattable.ToString(null, CultureInfo.InvariantCulture);
			return pValue.ToString();
		}
	}
}

/// The camera behaviour that owns the Scaleform manager and drives it each frame.
public class SFCamera : MonoBehaviour
{
	public enum RenderTime
	{
		EndOfFrame,
		PreCamera,
		PostCamera
	}

	public static SFManager SFMgr;
	private static string m_sKey;

	public RenderTime WhenToRender = RenderTime.PostCamera;
	public bool GamepadConnected = false;
	public SFGamepad GamePad = new SFGamepad();

	/// Keeps the licence key; nothing reads it.
	public static void SF_SetKey(string key)
	{
		m_sKey = key;
	}

	public static SFMovieCreationParams CreateMovieCreationParams(string swfName)
	{
		SFMovieCreationParams pParams = new SFMovieCreationParams();
		pParams.MovieName = swfName;
		return pParams;
	}

	public void Start()
	{
		if (SFMgr == null)
			SFMgr = new SFManager();
	}

	public void Update()
	{
		if (SFMgr == null)
			return;
		if (GamepadConnected)
			GamePad.Update();
		SFMgr.ProcessCommands();
		SFMgr.Update();
		SFMgr.Advance(Time.deltaTime);
	}
}

/// A behaviour that renders a movie to a texture; here it only creates the movie.
public class SFRTT : MonoBehaviour
{
	public string MovieClassName;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// Creates an instance of movieClassType (a Movie) with (SFCamera.SFMgr, params); false while
	/// there is no manager yet.
	public bool CreateRenderMovie(SFCamera camera, Type movieClassType)
	{
		if (SFCamera.SFMgr == null || movieClassType == null)
			return false;
		SFMovieCreationParams pParams = SFCamera.CreateMovieCreationParams(MovieClassName);
		Activator.CreateInstance(movieClassType, new object[] { SFCamera.SFMgr, pParams });
		return true;
	}
}
