using UnityEngine;

/// <summary>
/// Static lookup of interface text by code. Every entry's val holds the Russian string at index 0
/// and the English one at index 1, and s() relies on that order.
/// </summary>
public static class Localizator {
	/// <summary>
	/// One table row: a lookup code and its translations.
	/// </summary>
	public class Trans
	{
		/// <summary>
		/// Key matched in s() by exact, case-sensitive string comparison.
		/// </summary>
		public string code;
		/// <summary>
		/// Index 0 is Russian and index 1 is English. s() reads one of these without a length
		/// check, so every array needs at least two items.
		/// </summary>
		public string[] val;

		/// <summary>
		/// Keeps the given references as they are.
		/// </summary>
		public Trans(string _code, string[] _val)
		{
			code = _code;
			val = _val;
		}
	}

	/// <summary>
	/// Searched linearly from the start, so if two entries share a code, the first one wins. Some
	/// strings carry {0} or {1} placeholders, and callers fill them with string.Format: "aim_got"
	/// with price 50 gives "+50 coins!" in English.
	/// </summary>
	public static Trans[] translations= new Trans[] {
		new Trans(
			"useSecondChance",       //code
			new string[] { //translate
			"Спряталось жителей: {0}\nПосмотреть видео и продолжить битву?",		//Russian
			"There are {0} survivors\nDo you want to watch video to continue battle?"}),		//English

		new Trans(
			"noInternetConnection",       //code
			new string[] { //translate
			"Отсутствует подключение к интернету",		//Russian
			"Problem loading ad, sorry."}),		//English

		new Trans(
			"share",       //code
			new string[] { //translate
			"Поделись с друзьями",		//Russian
			"Share with friends"}),		//English

		new Trans(
			"youUnlock",       //code
			new string[] { //translate
			"Ты заработал на новые улучшения!",		//Russian
			"You chave new upgrades!"}),		//English

		new Trans(
			"updates",       //code
			new string[] { //translate
			"Улучшения",		//Russian
			"Upgrades"}),		//English

		new Trans(
			"achievments",       //code
			new string[] { //translate
			"Достижения",		//Russian
			"Achievements"}),		//English

		new Trans(
			"titul_1",       //code
			new string[] { //translate
			"Ты крутой!",		//Russian
			"You are cool!"}),		//English

		new Trans(
			"titul_2",       //code
			new string[] { //translate
			"Это было мощно!",		//Russian
			"It was awesome!"}),		//English

		new Trans(
			"titul_3",       //code
			new string[] { //translate
			"Супер!",		//Russian
			"Super!"}),		//English

		new Trans(
			"titul_4",       //code
			new string[] { //translate
			"Превосходно!",		//Russian
			"Perfect!"}),		//English

		new Trans(
			"titul_5",       //code
			new string[] { //translate
			"Отличный результат!",		//Russian
			"Good result!"}),		//English

		new Trans(
			"titul_6",       //code
			new string[] { //translate
			"Очень, очень хорошо!",		//Russian
			"Very, very good!"}),		//English

		new Trans(
			"titul_7",       //code
			new string[] { //translate
			"Замечательно!",		//Russian
			"Amazing!"}),		//English

		new Trans(
			"titul_8",       //code
			new string[] { //translate
			"Прекрасно!",		//Russian
			"Excellent!"}),		//English

		new Trans(
			"aim_text",       //code
			new string[] { //translate
			"Уничтожь {0} кроликов и получи +{1} монет!",		//Russian
			"Destroy {0} rabbits and get +{1} coins!"}),		//English

		new Trans(
			"aim_got",       //code
			new string[] { //translate
			"+{0} монет!",		//Russian
			"+{0} coins!"}),		//English

		new Trans(
			"res_text_cnt",       //code
			new string[] { //translate
			"Ты уничтожил {0} безумных кроликов",		//Russian
			"You've destroyed {0} mad rabbits"}),		//English

		new Trans(
			"res_text_cnt_bonus",       //code
			new string[] { //translate
			"Ты уничтожил {0} безумных кроликов, получи +{1} монет!",	//Russian
			"You've destroyed {0} mad rabbits, got +{1} coins!"}),		//English

		new Trans(
			"res_text_next",       //code
			new string[] { //translate
			"Уничтожь {0} кроликов в следующем бою и получи +{1} монет!",	//Russian
			"Destroy {0} rabbits in next game and get +{1} coins"}),		//English

		new Trans(
			"newRecord",       //code
			new string[] { //translate
			"Новый рекорд!",	//Russian
			"New record!"}),		//English

		new Trans(
			"recordIs",       //code
			new string[] { //translate
			"рекорд",	//Russian
			"record"}),		//English

		new Trans(
			"youSurviveIn",       //code
			new string[] { //translate
			"Ты продержался:",			//Russian
			"You survived:"}),		//English

		new Trans(
			"iSurviveIn",       //code
			new string[] { //translate
			"Я продержался:",			//Russian
			"I survived:"}),		//English

		new Trans(
			"achieveOpened",       //code
			new string[] { //translate
			"Открыты достижения:",		//Russian
			"Unlocked achievements:"}),		//English

		new Trans(
			"achievesOpened",       //code
			new string[] { //translate
			"Открыто достижение:",		//Russian
			"Unlocked acheivement:"}),		//English

		new Trans(
			"share_title",       //code
			new string[] { //translate
			"Я сражаюсь с Безумными Кроликами!",		//Russian
			"I fight with mad rabbits!"}),		//English

		new Trans(
			"share_text",       //code
			new string[] { //translate
			"Я защищал деревню от хищных грызунов! Теперь твоя очередь: https://madrabbits.example/play #selrarel",		//Russian
			"I protect village from ravenous rabbit! Now it is your turn: https://madrabbits.example/play #selrarel"}),		//English
		/*---------------ACHIEVEMENTS------------------------*/
		new Trans(
			"killAll_1",       //code
			new string[] { //translate
			"Безумное стадо!",	//Russian
			"Mad herd!"}),		//English

		new Trans(
			"killAll_2",       //code
			new string[] { //translate
			"Тысяча!",			//Russian
			"Thousand!"}),		//English

		new Trans(
			"killAll_3",       //code
			new string[] { //translate
			"Последнее предупреждение!",		//Russian
			"Last warning!"}),		//English

		new Trans(
			"killAll_4",       //code
			new string[] { //translate
			"На тропе войны",	//Russian
			"On the warpath"}),		//English

		new Trans(
			"killAll_5",       //code
			new string[] { //translate
			"Мясорубка",	//Russian
			"Mincer"}),		//English

		new Trans(
			"killAll_6",       //code
			new string[] { //translate
			"Больше кроликов!",		//Russian
			"More rabbits!"}),		//English

		new Trans(
			"killAll_7",       //code
			new string[] { //translate
			"Все кролики планеты!",		//Russian
			"All rabbits of the Earth!"}),		//English

		new Trans(
			"killAll_1_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 500 кроликов",	//Russian
			"Killed 500 rabbits"}),		//English

		new Trans(
			"killAll_2_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 1000 кроликов",		//Russian
			"Killed 1000 rabbits"}),		//English

		new Trans(
			"killAll_3_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 5000 кроликов",	//Russian
			"Killed 5000 rabbits"}),		//English

		new Trans(
			"killAll_4_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 10000 кроликов",	//Russian
			"Killed 10000 rabbits"}),		//English

		new Trans(
			"killAll_5_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 50000 кроликов",	//Russian
			"Killed 50000 rabbits"}),		//English

		new Trans(
			"killAll_6_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 100000 кроликов",		//Russian
			"Killed 100000 rabbits"}),		//English

		new Trans(
			"killAll_7_full",       //code
			new string[] { //translate
			"Всего должно быть уничтожено 500000 кроликов",		//Russian
			"Killed 500000 rabbits"}),		//English

		new Trans(
			"killAllDaughter_1",       //code
			new string[] { //translate
			"Помошница",	//Russian
			"Assistant"}),		//English



		new Trans(
			"killAllDaughter_2",       //code
			new string[] { //translate
			"Злая девочка!",				//Russian
			"Angry girl!"}),		//English

		new Trans(
			"killAllDaughter_3",       //code
			new string[] { //translate
			"Опытный стрелок",		//Russian
			"Gunslinger"}),		//English

		new Trans(
			"killAllDaughter_4",       //code
			new string[] { //translate
			"Отважная!",			//Russian
			"The Brave One!"}),		//English

		new Trans(
			"killAllDaughter_5",       //code
			new string[] { //translate
			"Снайперша",		//Russian
			"Sniper"}),		//English

		new Trans(
			"killAllDaughter_6",       //code
			new string[] { //translate
			"Гроза кроликов!",		//Russian
			"Like a machine gun!"}),		//English

		new Trans(
			"killAllDaughter_7",       //code
			new string[] { //translate
			"Девочка-пулемет!",		//Russian
			"Girl-gun!"}),		//English

		new Trans(
			"killAllDaughter_1_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 100 кроликов",		//Russian
			"Emmy kills 100 rabbits"}),		//English

		new Trans(
			"killAllDaughter_2_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 200 кроликов",		//Russian
			"Emmy kills 200 rabbits"}),		//English

		new Trans(
			"killAllDaughter_3_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 500 кроликов",		//Russian
			"Emmy kills 500 rabbits"}),		//English

		new Trans(
			"killAllDaughter_4_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 1000 кроликов",		//Russian
			"Emmy kills 1000 rabbits"}),		//English

		new Trans(
			"killAllDaughter_5_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 2000 кроликов",	//Russian
			"Emmy kills 2000 rabbits"}),		//English

		new Trans(
			"killAllDaughter_6_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 5000 кроликов", //Russian
			"Emmy kills 5000 rabbits"}),		//English

		new Trans(
			"killAllDaughter_7_full",       //code
			new string[] { //translate
			"Эмми должна уничтожить 10000 кроликов",	//Russian
			"Emmy kills 10000 rabbits"}),		//English


		new Trans(
			"timeInBattle_1",       //code
			new string[] { //translate
			"Защитник деревни",			//Russian
			"Defender of the village!"}),		//English

		new Trans(
			"timeInBattle_2",       //code
			new string[] { //translate
			"Враг не пройдет!",				//Russian
			"You shall not pass!"}),		//English

		new Trans(
			"timeInBattle_3",       //code
			new string[] { //translate
			"Ветеран!",						//Russian
			"Veteran!"}),		//English

		new Trans(
			"timeInBattle_4",       //code
			new string[] { //translate
			"Я - крепость!",				//Russian
			"I am a fort!"}),		//English

		new Trans(
			"timeInBattle_5",       //code
			new string[] { //translate
			"Крепче железа!",				//Russian
			"Made of steel!"}),		//English

		new Trans(
			"timeInBattle_6",       //code
			new string[] { //translate
			"Нереальный дед!",				//Russian
			"General Gramps"}),		//English

		new Trans(
			"timeInBattle_7",       //code
			new string[] { //translate
			"Рэмбо!",			//Russian
			"Rambo!"}),		//English

		new Trans(
			"timeInBattle_1_full",       //code
			new string[] { //translate
			"Необходимо продержаться 1 минуту за битву",	//Russian
			"Survive 1 minute per game"}),		//English

		new Trans(
			"timeInBattle_2_full",       //code
			new string[] { //translate
			"Необходимо продержаться 3 минут за битву",	//Russian
			"Survive 3 minutes per game"}),		//English

		new Trans(
			"timeInBattle_3_full",       //code
			new string[] { //translate
			"Необходимо продержаться 5 минут за битву",	//Russian
			"Survive 5 minutes per game"}),		//English

		new Trans(
			"timeInBattle_4_full",       //code
			new string[] { //translate
			"Необходимо продержаться 7 минут за битву",	//Russian
			"Survive 7 minutes per game"}),		//English

		new Trans(
			"timeInBattle_5_full",       //code
			new string[] { //translate
			"Необходимо продержаться 10 минут за битву",	//Russian
			"Survive 10 minutes per game"}),		//English

		new Trans(
			"timeInBattle_6_full",       //code
			new string[] { //translate
			"Необходимо продержаться 15 минут за битву",	//Russian
			"Survive 15 minutes per game"}),		//English

		new Trans(
			"timeInBattle_7_full",       //code
			new string[] { //translate
			"Необходимо продержаться 20 минут за битву",	//Russian
			"Survive 20 minutes per game"}),		//English


		new Trans(
			"killInBattle_1",       //code
			new string[] { //translate
			"Хорошее начало!",			//Russian
			"Great start!"}),		//English

		new Trans(
			"killInBattle_2",       //code
			new string[] { //translate
			"Никакой пощады!",				//Russian
			"No mercy!"}),		//English

		new Trans(
			"killInBattle_3",       //code
			new string[] { //translate
			"Кролики, кролики, кролики...",						//Russian
			"Rabbits, rabbits, rabbits..."}),		//English

		new Trans(
			"killInBattle_4",       //code
			new string[] { //translate
			"Месть!",				//Russian
			"Revenge!"}),		//English

		new Trans(
			"killInBattle_5",       //code
			new string[] { //translate
			"Уничтожить всех!",				//Russian
			"Destroy all!"}),		//English

		new Trans(
			"killInBattle_6",       //code
			new string[] { //translate
			"Это безумие!!!",				//Russian
			"This is madness!!!"}),		//English

		new Trans(
			"killInBattle_7",       //code
			new string[] { //translate
			"Кроличий ад!",			//Russian
			"Rabbits hell"}),		//English

		new Trans(
			"killInBattle_1_full",       //code
			new string[] { //translate
			"Необходимо убить 50 кроликов за битву",//Russian
			"Kill 50 rabbits per game"}),		//English

		new Trans(
			"killInBattle_2_full",       //code
			new string[] { //translate
			"Необходимо убить 200 кроликов за битву",//Russian
			"Kill 200 rabbits per game"}),		//English

		new Trans(
			"killInBattle_3_full",       //code
			new string[] { //translate
			"Необходимо убить 500 кроликов за битву",//Russian
			"Kill 500 rabbits per game"}),		//English

		new Trans(
			"killInBattle_4_full",       //code
			new string[] { //translate
			"Необходимо убить 1000 кроликов за битву",//Russian
			"Kill 1000 rabbits per game"}),		//English

		new Trans(
			"killInBattle_5_full",       //code
			new string[] { //translate
			"Необходимо убить 2000 кроликов за битву",//Russian
			"Kill 2000 rabbits per game"}),		//English

		new Trans(
			"killInBattle_6_full",       //code
			new string[] { //translate
			"Необходимо убить 5000 кроликов за битву",//Russian
			"Kill 5000 rabbits per game"}),		//English

		new Trans(
			"killInBattle_7_full",       //code
			new string[] { //translate
			"Необходимо убить 10000 кроликов за битву",//Russian
			"Kill 10000 rabbits per game"}),		//English

		new Trans(
			"diedCitizens_1",       //code
			new string[] { //translate
			"Первые жертвы",		//Russian
			"First victims!"}),		//English

		new Trans(
			"diedCitizens_2",       //code
			new string[] { //translate
			"Они за это заплатят!",				//Russian
			"They'll pay for this!"}),		//English

		new Trans(
			"diedCitizens_3",       //code
			new string[] { //translate
			"Пора это остановить!",				//Russian
			"This needs to stop!"}),		//English

		new Trans(
			"diedCitizens_4",       //code
			new string[] { //translate
			"Я не смог вас спасти!",			//Russian
			"I couldn't save you!"}),		//English

		new Trans(
			"diedCitizens_5",       //code
			new string[] { //translate
			"Я не верю в это!",			//Russian
			"I don't believe it!"}),		//English

		new Trans(
			"diedCitizens_6",       //code
			new string[] { //translate
			"Моя месть будет страшна!",		//Russian
			"I shall get revenge!"}),		//English

		new Trans(
			"diedCitizens_7",       //code
			new string[] { //translate
			"Безжалостные зайцы!",		//Russian
			"Ruthless rabbits!"}),		//English

		new Trans(
			"diedCitizens_1_full",       //code
			new string[] { //translate
			"Погибло 20 жителей",//Russian
			"20 dead villagers"}),		//English

		new Trans(
			"diedCitizens_2_full",       //code
			new string[] { //translate
			"Погибло 50 жителей",//Russian
			"50 dead villagers"}),		//English

		new Trans(
			"diedCitizens_3_full",       //code
			new string[] { //translate
			"Погибло 100 жителей",//Russian
			"100 dead villagers"}),		//English

		new Trans(
			"diedCitizens_4_full",       //code
			new string[] { //translate
			"Погибло 200 жителей",//Russian
			"200 dead villagers"}),		//English

		new Trans(
			"diedCitizens_5_full",       //code
			new string[] { //translate
			"Погибло 500 жителей",//Russian
			"500 dead villagers"}),		//English

		new Trans(
			"diedCitizens_6_full",       //code
			new string[] { //translate
			"Погибло 1000 жителей",//Russian
			"1000 dead villagers"}),		//English

		new Trans(
			"diedCitizens_7_full",       //code
			new string[] { //translate
			"Погибло 5000 жителей",//Russian
			"5000 dead villagers"}),		//English

		new Trans(
			"bossAchieve_1",       //code
			new string[] { //translate
			"Уши Мегакроля",	//Russian
			"Mega-rabbit ears"}),		//English

		new Trans(
			"bossAchieve_2",       //code
			new string[] { //translate
			"Клыки Ежа-Гиганта",	//Russian
			"Giant Hedgehog tusks"}),		//English

		new Trans(
			"bossAchieve_3",       //code
			new string[] { //translate
			"Лапа Гипноенота",			//Russian
			"Hypno-Raccoon paw"}),		//English

		new Trans(
			"bossAchieve_4",       //code
			new string[] { //translate
			"Радиоактивный Гриб",			//Russian
			"Radioactive Mushroom"}),		//English

		new Trans(
			"bossAchieve_5",       //code
			new string[] { //translate
			"Хвост Зайца-Кракена",			//Russian
			"Tail of Kraken-rabbit"}),		//English


		new Trans(
			"bossAchieve_6",       //code
			new string[] { //translate
			"Нас не запугать!",			//Russian
			"I don't scare"}),		//English

		new Trans(
			"bossAchieve_7",       //code
			new string[] { //translate
			"Бойтесь нас!",			//Russian
			"Fear us!"}),		//English

		new Trans(
			"bossAchieve_1_full",       //code
			new string[] { //translate
			"Необходимо уничтожить Мегакроля",	//Russian
			"Destroy Mega-rabbit"}),		//English

		new Trans(
			"bossAchieve_2_full",       //code
			new string[] { //translate
			"Необходимо уничтожить Ежа-Гиганта",	//Russian
			"Destroy Giant Hedgehog"}),		//English

		new Trans(
			"bossAchieve_3_full",       //code
			new string[] { //translate
			"Необходимо уничтожить Гипноенота",	//Russian
			"Destroy Hypno-Raccoon"}),		//English

		new Trans(
			"bossAchieve_4_full",       //code
			new string[] { //translate
			"Необходимо уничтожить Радиоактивный гриб",	//Russian
			"Destroy Radioactive Mushroom"}),		//English

		new Trans(
			"bossAchieve_5_full",       //code
			new string[] { //translate
			"Необходимо уничтожить Зайца-Кракена",		//Russian
			"Destroy Kraken-rabbit"}),		//English

		new Trans(
			"bossAchieve_6_full",       //code
			new string[] { //translate
			"Необходимо уничтожить 50 боссов",		//Russian
			"Destroy 50 bosses"}),		//English

		new Trans(
			"bossAchieve_7_full",       //code
			new string[] { //translate
			"Необходимо уничтожить 100 боссов",		//Russian
			"Destroy 100 bosses"}),		//English

		new Trans(
			"citizens",       //code
			new string[] { //translate
			"Жители",		//Russian
			"Citizens"}),		//English

		new Trans(
			"grandpa",       //code
			new string[] { //translate
			"Дед",		//Russian
			"Grandpa"}),		//English

		new Trans(
			"granddaughter",       //code
			new string[] { //translate
			"Эмми",		//Russian
			"Emmy"}),		//English

		new Trans(
			"upgrade_1",       //code
			new string[] { //translate
			"Жители",		//Russian
			"Citizens"}),		//English

		new Trans(
			"upgrade_2",       //code
			new string[] { //translate
			"Дед",		//Russian
			"Grandpa"}),		//English

		new Trans(
			"upgrade_3",       //code
			new string[] { //translate
			"Эмми",		//Russian
			"Emmy"}),		//English

		new Trans(
			"label_dmg",       //code
			new string[] { //translate
			"Урон",		//Russian
			"Damage"}),		//English

		new Trans(
			"label_speed",       //code
			new string[] { //translate
			"Скорость",		//Russian
			"Speed"}),		//English

		new Trans(
			"label_radius",       //code
			new string[] { //translate
			"Дистанция",		//Russian
			"Distance"}),		//English

		new Trans(
			"label_citizens",       //code
			new string[] { //translate
			"Жителей",		//Russian
			"Villagers"}),		//English

		new Trans(
			"label_secondChance",       //code
			new string[] { //translate
			"Спрятавшихся",		//Russian
			"Survivors"}),		//English

		new Trans(
			"label_maxdmg",       //code
			new string[] { //translate
			"Макс. урон",		//Russian
			"Max damage"}),		//English

		new Trans(
			"label_mindmg",       //code
			new string[] { //translate
			"Мин. урон",		//Russian
			"Min damage"}),		//English

		new Trans(
			"label_square",       //code
			new string[] { //translate
			"Площадь взрыва",		//Russian
			"Explosion size"}),		//English

		new Trans(
			"label_airspeed",       //code
			new string[] { //translate
			"Скорость снаряда",		//Russian
			"Bullet speed"}),		//English

		new Trans(
			"label_vdmg",       //code
			new string[] { //translate
			"Урон",		//Russian
			"Damage"}),		//English

		new Trans(
			"label_vspeed",       //code
			new string[] { //translate
			"Скорость стрельбы",		//Russian
			"Firing speed"}),		//English

		new Trans(
			"label_vradius",       //code
			new string[] { //translate
			"Дальность стрельбы",		//Russian
			"Firing range"}),		//English

		new Trans(
			"upgrade_label",       //code
			new string[] { //translate
			"улучшить",		//Russian
			"upgrade"}),		//English

		new Trans(
			"improve_param",       //code
			new string[] { //translate
			"Улучшить за {0} монет:\n\n",		//Russian
			"Upgrade for {0} coins:\n\n"}),		//English

		new Trans(
			"for",       //code
			new string[] { //translate
			"за",		//Russian
			"for"}),		//English


		new Trans(
			"boss1_hint",       //code
			new string[] { //translate
			"Мегакроль! Его рев вызывает больше кроликов!",		//Russian
			"Mega-rabbit! His scream raise more rabbits"}),		//English

		new Trans(
			"money_hint",       //code
			new string[] { //translate
			"За убитых кроликов ты получаешь монеты",		//Russian
			"You get coins when kills rabbits!"}),		//English

		new Trans(
			"super_hint",       //code
			new string[] { //translate
			"Суперудар атакует всех кроликов!",		//Russian
			"Superpower hits all rabbits!"}),		//English

		new Trans(
			"lifes_hint",       //code
			new string[] { //translate
			"Каждый пропущенный кролик сжирает одного жителя!",		//Russian
			"Every missed rabbit eats one villager"}),		//English

		new Trans(
			"upgrades_hint1",       //code
			new string[] { //translate
			"Ты можешь улучшить параметры пушки!",		//Russian
			"You can upgrade your gun!"}),		//English

		new Trans(
			"upgrades_hint2",       //code
			new string[] { //translate
			"Заходи в Улучшения",		//Russian
			"Go to Upgrades"}),		//English

		new Trans(
			"upgrades_hint3",       //code
			new string[] { //translate
			"Нажми на иконку,\nдля того, чтобы\nулучшить параметры\nдеда",		//Russian
			"Click on icon\nto upgrade\ngrandfather\nparameters"}),		//English

		new Trans(
			"emma_hint",       //code
			new string[] { //translate
			"Внучка Эмми сама атакует Бешенных Кроликов!",		//Russian
			"Granddaughter Emmy shots mad rabbits!"}),		//English

		new Trans(
			"rabbit_hint",       //code
			new string[] { //translate
			"Бешенные кролики хотят сожрать жителей деревни!",		//Russian
			"Mad rabbits want to eat villagers!"})		//English
	};
	
	/// <summary>
	/// Returns the text for code s: Russian when the system language is Russian, English for every
	/// other language.
	/// </summary>
	public static string s(string s) {

		// Linear scan over the whole table on every call.
		for (int i = 0; i < translations.Length; i++) {
			if (translations[i].code == s) {

				// Language is read on each call, so a change of system language shows up on the
				// next lookup.
				if(Application.systemLanguage.ToString() == "Russian")
					return translations[i].val[0];
				else
					return translations[i].val[1];
			}
		}
		// An unknown code is returned unchanged, so a missing key shows as the raw code instead of
		// failing. A null argument matches no entry and comes back as null.
		return s;
	}	
}
