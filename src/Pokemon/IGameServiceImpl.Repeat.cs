/*
 * Declares the IGameServiceImpl members from RebornPokemons through BuyThrnoeCount, with the same
 * parameter and return types as the matching members of the larger IGameServiceImpl declaration.
 * Only the parameter names differ. Each member takes the session's PokemonPlayer first. The
 * dispatch stubs read the remaining arguments from the request in parameter order and serialize
 * the return value as the reply body.
 */
using System.Collections.Generic;
using EasyGame;
using Pokemon;

namespace Pokemon
{
	public interface IGameServiceImpl
	{
		GetMailItemRet RebornPokemons( PokemonPlayer _player, int pmID, int type );
		LearnTalentRet LearnTalent( PokemonPlayer _player, int id, int index );
		BuyShopItemRet ResetTalent( PokemonPlayer _player, int id );
		BuyShopItemRet ChangeUniversalBell( PokemonPlayer _player, int target, int count );
		bool LockNewEquip( PokemonPlayer _player, int id );
		int EquipNewEquip( PokemonPlayer _player, int pet, int id );
		int UnequipNewEquip( PokemonPlayer _player, int pet, int slot );
		UpgradeNewEquipRet UpgradeNewEquip( PokemonPlayer _player, int pet, int id, List<int> use );
		List<AllWorldTreasure> GetTreasureInfo( PokemonPlayer _player );
		List<AllWorldTreasure> GetTreasureRevenge( PokemonPlayer _player, Game.PlayerKey pid );
		bool SetTreasureTeam( PokemonPlayer _player, int id, int on, int off );
		TreasureEndRet AttackTreasureEnd( PokemonPlayer _player, bool win, bool revenge );
		Item GetTreasureReward( PokemonPlayer _player, int repotId );
		List<AllHuntData> OpenHunt( PokemonPlayer _player );
		GetMailItemRet GetDailyVipGift( PokemonPlayer _player, int id );
		PvpInfo SetPetPvpPm( PokemonPlayer _player, int id );
		/// <summary>
		/// These two members return tasks. Their stubs are async and await them, so the reply is
		/// written only after the task completes.
		/// </summary>
		System.Threading.Tasks.Task<ThroneDataRet> GetThroneInfo( PokemonPlayer _player );
		System.Threading.Tasks.Task<ThroneRet> EndThroneBattle( PokemonPlayer _player, bool win, int id, int rank );
		bool BuyThrnoeCount( PokemonPlayer _player );
	}
}
