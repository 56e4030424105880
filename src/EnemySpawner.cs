using System.Collections.Generic;

/// <summary>
/// Holds the enemies of each wave, in spawn order. Mode 0 plays wave 1, mode 1 waves 1 to 3 and
/// mode 2 waves 2 to 4; wizards come only in mode 2, the only mode in which TreeMap spawns them.
/// Initialising a wave again replaces it.
/// </summary>
public class EnemySpawner {

    public enum Enemies { orc, archer, wizard }

    private List<Enemies>[] waves = new List<Enemies>[5];

    public void initializeWave1() {
        waves[1] = new List<Enemies> { Enemies.orc, Enemies.archer };
    }
    public void initializeWave2(int mode) {
        waves[2] = new List<Enemies> { Enemies.archer, Enemies.orc, Enemies.orc };
        if (mode == 2) {
            waves[2].Add(Enemies.wizard);
        }
    }
    public void initializeWave3(int mode) {
        waves[3] = new List<Enemies> { Enemies.orc, Enemies.archer, Enemies.archer };
        if (mode == 2) {
            waves[3].Insert(1, Enemies.wizard);
        }
    }
    public void initializeWave4() {
        waves[4] = new List<Enemies> { Enemies.wizard, Enemies.orc, Enemies.archer, Enemies.wizard };
    }
    public List<Enemies> getWaves(int n) {
        return waves[n];
    }
}
