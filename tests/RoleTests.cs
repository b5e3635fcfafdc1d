/*
 * Tests RoleManager and RoleProfile: roles are looked up by key after Hash, each role holds one
 * profile per level, and the tests cover the level-up price, sorting by level, the info string and
 * Clone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class RoleTests {

	/// <summary>
	/// Builds the roles, hashes them and returns the slime role, whose list holds levels up to 3.
	/// </summary>
	static Role Slime(){
		RoleManager rm = Scene.Roles();
		rm.Hash();
		return rm.GetRole( "slime" );
	}

	[Fact]
	public void RolesAreFoundByKeyWithAProfilePerLevel(){
		RoleManager rm = Scene.Roles();
		rm.Hash();
		Assert.Equal( 2, rm.GetRole( "slime" ).GetProfile( 2 ).level );
		Assert.Null( rm.GetRole( "bat" ) );
	}

	[Theory]
	[InlineData( 0 )]
	[InlineData( 101 )]
	[InlineData( 4 )]
	public void LevelsOutOfRangeOrPastTheListGiveNullAndAWarning( int lv ){
		// Console output is captured to read the warning; 0 and 101 are out of range, and 4 is
		// past slime's list.
		StringWriter log = new StringWriter();
		System.Console.SetOut( log );
		Assert.Null( Slime().GetProfile( lv ) );
		Assert.Contains( "lv is out of range, lv = " + lv, log.ToString() );
	}

	[Fact]
	public void LevelUpPriceIsTheLevelsGainedTimesBuyAndATenth(){
		// Going from level 1 to 5 gains 4 levels: 4 × (100 + 10) = 440; at level 1 nothing is
		// gained, so the price is 0.
		Assert.Equal( 440, RoleManager.CalculatePayForLvUp( 5, 100 ) );
		Assert.Equal( 0, RoleManager.CalculatePayForLvUp( 1, 100 ) );
	}

	[Fact]
	public void ProfilesSortByLevelCloneDeepAndDescribeThemselvesInLocalizedWords(){
		List<RoleProfile> levels = new List<RoleProfile>( Slime().profileList );
		levels.Reverse();
		// Sort orders by level, so the reversed list comes back with level 3 at index 2.
		levels.Sort();
		RoleProfile rp = levels[2];
		Assert.Equal( 3, rp.level );
		Assert.Equal( "health:150\ndamage:30\ndefence:6", rp.GetMonsterInfo() );
		rp.weapon.key = "sword";
		rp.weapon.val = 2;
		rp.skillList.Add( new StringPairInt{ key = "fire", val = 1 } );
		RoleProfile copy = rp.Clone();
		Assert.Equal( new[]{ 3, 150, 30, 6 }, new[]{ copy.level, copy.health, copy.damage, copy.defence } );
		Assert.Equal( "sword2", copy.weapon.key + copy.weapon.val );
		// Clone gives the weapon its own new object and keeps the skill entries.
		Assert.NotSame( rp.weapon, copy.weapon );
		Assert.Equal( "fire", copy.skillList[0].key );
	}

	[Fact]
	public void CloneDropsEmptyKeys(){
		// A head with a value but no key, a keyless skill and a null skill are all dropped, and an
		// untouched weapon comes back null.
		RoleProfile rp = new RoleProfile();
		rp.head.val = 4;
		rp.skillList.Add( new StringPairInt() );
		rp.skillList.Add( null );
		RoleProfile copy = rp.Clone();
		Assert.Null( copy.head );
		Assert.Null( copy.weapon );
		Assert.Empty( copy.skillList );
	}
}
