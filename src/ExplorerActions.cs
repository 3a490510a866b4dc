using UnityEngine;

// What happens to an explorer at a given second out. Finds and hits grow with the time he has been
// out (a level every half hour); what he already carries caps the finds of its kind.
// coins, damageMax, gold, dogs and missil are upper bounds for Random.Range; spankys, bullets,
// radar and energy are the amounts found.
public static class ExplorerActions {

	public class ExplorerAction {
		public string title = string.Empty;
		public int coins, damageMax, gold, spankys, bullets, radar, dogs, missil, energy;
	}

	public static ExplorerAction myLastAction = new ExplorerAction();

	public static void random_action(int segundos, int coins, int gold, int energy, int consumibles, int dogs, int missiles){
		ExplorerAction a = new ExplorerAction();
		int nivel = 1 + Mathf.Clamp(segundos / 1800, 0, 9);
		int tirada = Random.Range(0, 100);

		if(tirada < 15){
			a.title = LoadLanguage.gettext("Registro una casa abandonada");
			a.coins = 10 * nivel;
		}else if(tirada < 25){
			a.title = LoadLanguage.gettext("Un zombie me ataca");
			a.damageMax = 2 + nivel;
		}else if(tirada < 30 && gold < 5 * nivel){
			a.title = LoadLanguage.gettext("Encuentro una caja fuerte");
			a.gold = 1 + nivel;
		}else if(tirada < 35 && consumibles < 3 * nivel){
			a.title = LoadLanguage.gettext("Encuentro un almacen del ejercito");
			int tipo = Random.Range(0, 3);
			if(tipo == 0) a.spankys = 1;
			else if(tipo == 1) a.bullets = 1;
			else a.radar = 1;
		}else if(tirada < 38 && dogs < nivel){
			a.title = LoadLanguage.gettext("Unos perros me siguen");
			a.dogs = 2;
		}else if(tirada < 41 && missiles < 2 * nivel){
			a.title = LoadLanguage.gettext("Encuentro un puesto militar");
			a.missil = 2 + nivel / 3;
		}else if(tirada < 43 && energy < 3){
			a.title = LoadLanguage.gettext("Encuentro una bebida energetica");
			a.energy = 1;
		}else if(tirada >= 43 && tirada < 46){
			a.title = LoadLanguage.gettext("Una horda me rodea, huyo con lo que puedo");
			a.coins = 20 * nivel;
			a.damageMax = 4 + 2 * nivel;
		}else{
			a.title = LoadLanguage.gettext("Sigo explorando");
		}
		myLastAction = a;
	}
}
