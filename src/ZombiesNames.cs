// Names of the superzombies (body ids above 20, up to DeadHunter.ultimo_id_superzombie).
public static class ZombiesNames {

	public static string NombreDelZombie(int id){
		if(id <= 20) return LoadLanguage.gettext("zombies");
		return LoadLanguage.gettext("SUPERZOMBIE") + " #" + (id - 20);
	}
}
