using System;

/// <summary>
/// Whole seconds from 1 January 1970 to the given time, taken as it is (the clock's local time, no
/// time zone change), like the private copies in MissionControl and btn_missionbox.
/// </summary>
public static class ConvertTime {

	public static long convert_seconds(DateTime mytime){
		DateTime inicio = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan diferencia = mytime - inicio;
		return (long)diferencia.Days * 86400 + (long)diferencia.Hours * 3600 + (long)diferencia.Minutes * 60 + (long)diferencia.Seconds;
	}
}
